/*
 * Drives the skin editor and the settings dialog through their real controls and checks what they
 * write to disk, and checks the frames drawn for the tray icon. Each skin test edits a throwaway
 * copy of the Glass folder, which CopyGlass makes and finally deletes. The settings test changes
 * the live Setting objects, reloads them from disk to check the result, and writes the saved
 * values back at the end.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using Xunit;
using static DesktopiCalendar.Tests.TestEnvironment;

namespace DesktopiCalendar.Tests
{
    public class SkinTests
    {
        public SkinTests() { TestEnvironment.Init(); }

        /// <summary>
        /// Looks the row up by its display name through TypeDescriptor, the same descriptors a
        /// PropertyGrid edits; a name the object lacks makes the indexer return null, so the call
        /// throws NullReferenceException.
        /// </summary>
        static void SetRow(PropertyGrid grid, string name, object value)
        {
            TypeDescriptor.GetProperties(grid.SelectedObject)[name].SetValue(grid.SelectedObject, value);
        }

        // A copy of the shipped Glass skin in the output folder, opened by style name "TestGlass"; returns its folder.
        static string CopyGlass()
        {
            // The folder path ends in a separator so callers can append file names, and root +
            // "Glass" needs AppSkinRootPath to end in one too.
            string root = Setting.Instance().AppSkinRootPath, dir = root + "TestGlass" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            // Only top-level files are copied; overwrite is on so that a folder left by an aborted
            // run does not make File.Copy throw.
            foreach (string file in Directory.GetFiles(root + "Glass"))
                File.Copy(file, dir + Path.GetFileName(file), true);
            return dir;
        }

        [Fact]
        public void SkinEditorApplyWritesTheSkinFileAndDefaultRestoresIt()
        {
            string dir = CopyGlass();
            // Changing a value in an earlier section gives the prefix check below its meaning: a
            // rewrite from defaults would lose it.
            string skinXml = File.ReadAllText(dir + "skin.xml").Replace("Microsoft YaHei", "Test Sans"); // not the default font
            File.WriteAllText(dir + "skin.xml", skinXml);
            try
            {
                using (var form = new FormSkinEdit("TestGlass"))
                {
                    form.Show();
                    var grid = Find<PropertyGrid>(form, "propertyGridGeneral");
                    SetRow(grid, "宽度", 321);
                    // Alpha 0x12, red 0x34, green 0x56, blue 0x78 are stored as "$12345678", a
                    // dollar sign and then two hex digits per channel.
                    SetRow(grid, "背景颜色", Color.FromArgb(0x12, 0x34, 0x56, 0x78));
                    Find<Button>(form, "btnApply").PerformClick();

                    Skin stored = Skin.LoadSkin(dir + "skin.xml");
                    Assert.Equal(321, stored.ObjGeneralForm.Width);
                    Assert.Equal("$12345678", stored.ObjGeneralForm.Background);
                    Assert.Equal(Color.FromArgb(0x12, 0x34, 0x56, 0x78), stored.ObjGeneralForm.BackgroundColor());
                    // Only the text before the ObjGeneralForm section is compared, so later
                    // sections go unchecked.
                    Assert.StartsWith(skinXml.Substring(0, skinXml.IndexOf("<ObjGeneralForm>")), File.ReadAllText(dir + "skin.xml")); // the other sections kept

                    // Default must both rewrite the file and reset the object the grid shows; both
                    // are compared with a freshly built GeneralForm.
                    Find<Button>(form, "buttonDefault").PerformClick();
                    Assert.Equal(new GeneralForm().Width, Skin.LoadSkin(dir + "skin.xml").ObjGeneralForm.Width);
                    Assert.Equal(new GeneralForm().Width, TypeDescriptor.GetProperties(grid.SelectedObject)["宽度"].GetValue(grid.SelectedObject));
                }
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void SingleRowYearColourEditIsStored()
        {
            string dir = CopyGlass();
            try
            {
                using (var form = new FormSkinEdit("TestGlass"))
                {
                    form.Show();
                    Find<ListBox>(form, "lstBoxSingleRow").SelectedIndex = 1; // the year
                    // Index 1 picks which item the single-row grid edits, and the colour lands in
                    // ObjYear: 255, 0x12, 0x34, 0x56 becomes "$FF123456".
                    SetRow(Find<PropertyGrid>(form, "propertyGridSingleRow"), "颜色", Color.FromArgb(255, 0x12, 0x34, 0x56));
                    Find<Button>(form, "btnApply").PerformClick();
                    Assert.Equal("$FF123456", Skin.LoadSkin(dir + "skin.xml").ObjSingleRowForm.ObjYear.Font.Color);
                }
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void TrayIconHasFourLoginFrames()
        {
            // Fourteen yields four frames whose pixel at (3, 3) differs between the first two;
            // asking for 31 gives an icon 32 pixels wide.
            var frames = ImageProcessing.DrawIcons(Setting.Instance().AppIconFile, 14);
            Assert.Equal(4, frames.Count);
            Assert.NotEqual(frames[0].ToBitmap().GetPixel(3, 3), frames[1].ToBitmap().GetPixel(3, 3));
            Assert.Equal(32, ImageProcessing.DrawIcon(Setting.Instance().AppIconFile, 31).Width);
        }

        [Fact]
        public void SettingsDialogApplyStoresThePagesAndKeepsHiddenFields()
        {
            Setting s = Setting.Instance();
            GeneralSetting g0 = s.ObjGeneralSetting;
            AppearenceSetting a0 = s.ObjAppearenceSetting;
            bool motto = g0.DisplayMotto, update = g0.CheckUpdate, anti = a0.AntiAlias, normal = a0.Normal, sidebar = a0.Sidebar;
            int interval = g0.SyncGoogleInterval;
            // These fields are set on the live objects the dialog reads, so after Apply and a
            // reload they must come back unchanged.
            g0.DisplayMotto = false; g0.SyncGoogleInterval = 45; a0.AntiAlias = false; // not the defaults
            try
            {
                // The form is also stored in staticForm, which closing must clear again, as
                // asserted after the using block.
                using (var form = FormSetting.staticForm = new FormSetting())
                {
                    form.Show();
                    var apply = Find<Button>(form, "btnApply");
                    Find<CheckBox>(form, "checkBoxUpdate").Checked = !update;
                    Find<RadioButton>(form, "rdobtnNormal").Checked = true;
                    Assert.True(apply.Enabled);
                    apply.PerformClick();
                    Assert.False(apply.Enabled);
                    form.Close();
                }
                Assert.Null(FormSetting.staticForm);
                // Reload makes the assertions read the stored file rather than the objects the
                // test changed.
                Setting.Reload();
                Setting r = Setting.Instance();
                Assert.Equal(!update, r.ObjGeneralSetting.CheckUpdate);
                Assert.True(r.ObjAppearenceSetting.Normal);
                Assert.False(r.ObjGeneralSetting.DisplayMotto);
                Assert.Equal(45, r.ObjGeneralSetting.SyncGoogleInterval);
                Assert.False(r.ObjAppearenceSetting.AntiAlias);
                Assert.Equal("Glass", r.ObjAppearenceSetting.StyleName);
            }
            finally
            {
                GeneralSetting g = Setting.Instance().ObjGeneralSetting;
                AppearenceSetting a = Setting.Instance().ObjAppearenceSetting;
                g.DisplayMotto = motto; g.CheckUpdate = update; g.SyncGoogleInterval = interval;
                a.AntiAlias = anti; a.Normal = normal; a.Sidebar = sidebar;
                // Writes the saved values back so that later tests in the process start from the
                // same settings.
                Setting.Instance().StoreSettings(g, a, null, null, null, null);
            }
        }
    }
}

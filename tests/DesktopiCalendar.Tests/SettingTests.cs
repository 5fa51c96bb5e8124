/*
 * Checks that settings pages and Setting's store methods persist their values: a page is filled
 * from the current GeneralSetting, controls are changed by name, the page's values are stored, and
 * Setting.Reload reads the file back for the assertions. Further tests cover a style name with no
 * installed skin, FormSetting's Apply keeping ServiceUrl and UpdateUrl, the Run registry value for
 * starting with Windows, and the StoreDisplay keys.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using Xunit;
using static DesktopiCalendar.Tests.TestEnvironment;

namespace DesktopiCalendar.Tests
{
    public class SettingTests
    {
        public SettingTests() { TestEnvironment.Init(); }

        [Fact]
        public void SettingsPageValuesComeBackFromTheFile()
        {
            var page = new UctrlGeneralSetting();
            Assert.Equal("常规", Find<GroupBox>(page, "gBoxGeneral").Text);
            // The handler is attached after SetAttribute, so only the edits below count as
            // changes.
            page.SetAttribute(Setting.Instance().ObjGeneralSetting);
            int changes = 0;
            page.OnChanged = () => changes++;

            // This one box sets two stored fields: after the reload FirstDayofWeek is 0 and
            // IsStartFromSunday is true.
            Find<CheckBox>(page, "ckBoxFirstDayOfWeek").Checked = true;
            Find<CheckBox>(page, "checkBoxUpdate").Checked = true;
            Find<CheckBox>(page, "ckBoxDisplayTodo").Checked = false;
            Find<TextBox>(page, "txtBoxReminderWav").Text = @"C:\Sounds\chime.wav";
            Assert.True(page.Changed);
            Assert.True(changes > 0);
            // Only the general settings are passed, with the other sections null; the appearance
            // style reads Glass after the reload.
            Setting.Instance().StoreSettings(page.GetAttribute(), null, null, null, null, null);

            Setting.Reload();
            GeneralSetting stored = Setting.Instance().ObjGeneralSetting;
            Assert.Equal(0, stored.FirstDayofWeek);
            Assert.True(stored.IsStartFromSunday);
            Assert.True(stored.CheckUpdate);
            Assert.False(stored.DisplayTodo);
            Assert.Equal(@"C:\Sounds\chime.wav", stored.ReminderWav);
            Assert.Equal("Glass", Setting.Instance().ObjAppearenceSetting.StyleName);
        }

        // The saved style names a skin folder no longer installed, so no skin is selected: the page keeps the name.
        [Fact]
        public void StyleOfARemovedSkinIsKept()
        {
            var page = new UctrlAppearanceSetting();
            page.SetAttribute(new AppearenceSetting { StyleName = "Removed" }, "");
            // GetAttribute returns the given name although no skin in the list matches it.
            Assert.Equal("Removed", page.GetAttribute(false).StyleName);
        }

        [Fact]
        public void ApplyKeepsTheServerAddressesThePageDoesNotShow()
        {
            GeneralSetting general = Setting.Instance().ObjGeneralSetting;
            // Set in memory only; FormSetting shows neither address, yet both must come back
            // unchanged from the file after Apply.
            general.ServiceUrl = "https://127.0.0.1:8443/";
            general.UpdateUrl = "https://127.0.0.1:8443/files/version.xml";
            var form = new FormSetting();
            // Flipping the box with ^= gives Apply a change to store, whatever the box's current
            // state.
            Find<CheckBox>(form, "ckBoxDisplayTodo").Checked ^= true;
            Ui.Click(form, "btnApply_Click");
            Setting.Reload();
            Assert.Equal("https://127.0.0.1:8443/", Setting.Instance().ObjGeneralSetting.ServiceUrl);
            Assert.Equal("https://127.0.0.1:8443/files/version.xml", Setting.Instance().ObjGeneralSetting.UpdateUrl);
        }

        [Fact]
        public void RunAtStartupWritesAndRemovesTheRunValue()
        {
            var page = new UctrlGeneralSetting();
            page.SetAttribute(Setting.Instance().ObjGeneralSetting);
            // True then false checks both writing and removing the value, and leaves it removed
            // when the test ends.
            foreach (bool run in new[] { true, false })
            {
                Find<CheckBox>(page, "ckBoxRunAtStartup").Checked = run;
                Setting.Instance().StoreSettings(page.GetAttribute(), null, null, null, null, null);
                // With the Run key absent, key?.GetValue yields null, which matches the expected
                // value for false; when on, the value is the quoted executable path.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                    Assert.Equal(run ? "\"" + Application.ExecutablePath + "\"" : null, key?.GetValue("DesktopiCalendar"));
            }
        }

        [Fact]
        public void StoreDisplayKeysComeBackFromTheFile()
        {
            // The keys differ from the property names: DisplayAppointment reads back as
            // DisplayEvent, DisplayTask as DisplayTodo.
            Setting.Instance().StoreDisplay("DisplayAppointment", false);
            Setting.Instance().StoreDisplay("DisplayTask", true);
            Setting.Instance().StoreDisplay("DisplayMotto", false);
            Setting.Reload();
            GeneralSetting stored = Setting.Instance().ObjGeneralSetting;
            Assert.False(stored.DisplayEvent);
            Assert.True(stored.DisplayTodo);
            Assert.False(stored.DisplayMotto);

            Setting.Instance().StoreDisplay("DisplayAppointment", true);
            Setting.Instance().StoreDisplay("DisplayTask", false);
            Setting.Reload();
            Assert.True(Setting.Instance().ObjGeneralSetting.DisplayEvent);
            Assert.False(Setting.Instance().ObjGeneralSetting.DisplayTodo);
        }
    }
}

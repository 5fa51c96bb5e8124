/*
 * Lets the user view and edit a GeneralSetting through the controls built in the designer.
 * SetAttribute copies a settings object into the controls and only then attaches one shared change
 * handler. That handler sets Changed and raises OnChanged whenever any wired control is edited.
 * GetAttribute reads the controls back into a new GeneralSetting, and the browse button fills the
 * reminder sound path from a file dialog.
 */
using System;
using System.Windows.Forms;
using System.IO;

using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    ///General设置界面
    /// </summary>
    public partial class UctrlGeneralSetting : UserControl
    {
        public UctrlGeneralSetting()
        {
            // The controls must exist before InitUIString can overwrite their captions.
            InitializeComponent();

            InitUIString();
        }
        /// <summary>
        /// Replaces designer captions with localized strings looked up by key; checkBoxSidebarMode,
        /// checkBoxHide and ckBoxDispalyCalendar are not set here, so they keep their designer
        /// text.
        /// </summary>
        private void InitUIString()
        {
            gBoxGeneral.Text = Languages.FmtResString("uctrlGeneralSettinggBoxGeneral");
            checkBoxUpdate.Text = Languages.FmtResString("uctrlGeneralSettingCheckBoxUpdateText");
            checkBoxTraditional.Text = Languages.FmtResString("uctrlGeneralSettingCheckBoxTraditional");
            lblSound.Text = Languages.FmtResString("uctrlGeneralSettinglblSoundText");
            ckBoxFirstDayOfWeek.Text = Languages.FmtResString("uctrlGeneralSettingckBoxFirstDayOfWeekText");
            ckBoxHourlyTimeAnnouncement.Text = Languages.FmtResString("uctrlGeneralSettingckBoxHourlyTimeAnnouncementText");
            ckBoxRunAtStartup.Text = Languages.FmtResString("uctrlGeneralSettingckBoxRunAtStartupText");
            gBoxDisplay.Text = Languages.FmtResString("uctrlGeneralSettinggBoxDisplayText");
            ckBoxDisplayTodo.Text = Languages.FmtResString("uctrlGeneralSettingckBoxDisplayTodoText");
            ckBoxDispalyWeather.Text = Languages.FmtResString("uctrlGeneralSettingckBoxDispalyWeatherText");
            ckBoxDisplayEvent.Text = Languages.FmtResString("uctrlGeneralSettingckBoxDisplayEventText");
            groupBox1.Text = Languages.FmtResString("uctrlGeneralSettingGroupBox1");
        }

        /// <summary>
        /// 配置数据到GUI
        /// </summary>
        public void SetAttribute(GeneralSetting settings)
        {
            ckBoxRunAtStartup.Checked = settings.RunAtStartup;
            ckBoxHourlyTimeAnnouncement.Checked = settings.HourlyTimeAnnouncement;
            // Only the value 0 checks the box; any other stored value, such as 1 or 6, leaves it
            // unchecked.
            ckBoxFirstDayOfWeek.Checked = settings.FirstDayofWeek == 0 ? true : false;   // 0=Sunday开头
            checkBoxHide.Checked = settings.AutoHide;
            checkBoxSidebarMode.Checked = settings.SidebarMode;
            checkBoxTraditional.Checked = settings.ShowTraditional;

            txtBoxReminderWav.Text = settings.ReminderWav;

            ckBoxDisplayEvent.Checked = settings.DisplayEvent;
            
            ckBoxDispalyWeather.Checked = settings.DisplayWeather;

            ckBoxDisplayTodo.Checked = settings.DisplayTodo;

            ckBoxDispalyCalendar.Checked = settings.DisplayCalendar;

            checkBoxUpdate.Checked = settings.CheckUpdate;

            #region 注册onchanged事件，所有影响配置的控件都要在这里注册

            // The handlers are attached after all values are assigned, so loading settings does
            // not set Changed or raise OnChanged.
            ckBoxRunAtStartup.CheckedChanged += new EventHandler(CheckedChanged);
            ckBoxHourlyTimeAnnouncement.CheckedChanged += new EventHandler(CheckedChanged);
            ckBoxFirstDayOfWeek.CheckedChanged += new EventHandler(CheckedChanged);
            checkBoxSidebarMode.CheckedChanged += new EventHandler(CheckedChanged);
            checkBoxTraditional.CheckedChanged += new EventHandler(CheckedChanged);
            // The text box uses TextChanged, so each keystroke in the path counts as a change.
            txtBoxReminderWav.TextChanged += new EventHandler(CheckedChanged);
            ckBoxDisplayEvent.CheckedChanged += new EventHandler(CheckedChanged);
            checkBoxUpdate.CheckedChanged += new EventHandler(CheckedChanged);
            checkBoxHide.CheckedChanged += new EventHandler(CheckedChanged);
            ckBoxDispalyWeather.CheckedChanged += new EventHandler(CheckedChanged);
            ckBoxDisplayTodo.CheckedChanged += new EventHandler(CheckedChanged);
            ckBoxDispalyCalendar.CheckedChanged += new EventHandler(CheckedChanged);
            #endregion
        }

        /// <summary>
        /// OnChanged may be null; CheckedChanged tests it before invoking.
        /// </summary>
        public SettingChanged OnChanged; //设置变更事件
        public bool Changed = false;    //设置是否变更

        /// <summary>
        /// Every wired control shares this handler; nothing in this class resets Changed to false
        /// once it is set.
        /// </summary>
        private void CheckedChanged(object sender, EventArgs e)
        {
            Changed = true;
            if (OnChanged != null)
                OnChanged();
        }

        /// <summary>
        /// 从GUI得到配置数据
        /// </summary>
        public GeneralSetting GetAttribute()
        {
            // A new object is built on each call, so properties without a matching control keep
            // whatever GeneralSetting assigns by default.
            GeneralSetting settings = new GeneralSetting();

            settings.RunAtStartup = ckBoxRunAtStartup.Checked;
            settings.HourlyTimeAnnouncement = ckBoxHourlyTimeAnnouncement.Checked;
            // The box maps to two values: checked gives 0 and true, unchecked gives 1 and false. A
            // loaded value of 3 therefore comes back as 1.
            if (ckBoxFirstDayOfWeek.Checked == true) //first day of the week is Sunday
            {
                settings.FirstDayofWeek = 0;
                settings.IsStartFromSunday = true;
            }
            else
            {
                settings.FirstDayofWeek = 1;
                settings.IsStartFromSunday = false;
            }
            settings.SidebarMode = checkBoxSidebarMode.Checked;
            settings.ShowTraditional = checkBoxTraditional.Checked;
            settings.ReminderWav = txtBoxReminderWav.Text;
            settings.AutoHide = checkBoxHide.Checked;
            settings.DisplayEvent = ckBoxDisplayEvent.Checked;
            settings.DisplayWeather = ckBoxDispalyWeather.Checked;
            settings.DisplayTodo = ckBoxDisplayTodo.Checked;
            settings.DisplayCalendar = ckBoxDispalyCalendar.Checked;
            settings.CheckUpdate = checkBoxUpdate.Checked;

            return settings;
        }

        private void btnBrowser_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // Only .wav files are offered; a chosen path replaces the text and, once SetAttribute
            // has wired TextChanged, marks the settings as changed.
            dialog.Filter = "Sound File(*.wav)|*.wav";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.txtBoxReminderWav.Text = dialog.FileName;
            }
            // The dialog is disposed whether the user confirmed or cancelled.
            dialog.Dispose();
        }
    }
}

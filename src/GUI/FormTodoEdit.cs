using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Forms;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Creates or edits a to-do: calendar, summary, due date, description and an alarm at a set time with its sound.
    /// OK saves it into the calendar and redraws the views.
    /// </summary>
    public class FormTodoEdit : Form
    {
        CalendarTodo calTodo;
        CalendarInfo calendar;
        bool fromMooCalendar;
        int option;
        string reminderSound = "";
        bool reminderSoundChecked = false;
        bool alarmNotShown = false;
        List<CalendarInfo> calendarsShow;

        ComboBox cboBoxCalendar;
        TextBox txtBoxSummary, txtBoxDescription;
        CheckBox ckBoxDue, ckBoxAlarm;
        DateTimePicker dtPickerDue, dtPickerAlarm;
        Button buttonRS, btnOk;

        public FormTodoEdit(CalendarInfo cal, bool fromMoo, int option)
        {
            calendar = cal;
            fromMooCalendar = fromMoo;
            this.option = option;
            InitializeComponent();
        }

        public FormTodoEdit(CalendarTodo todo, bool fromMoo)
        {
            calTodo = todo;
            calendar = todo.ObjCalendarInfo;
            fromMooCalendar = fromMoo;
            InitializeComponent();
        }

        void InitializeComponent()
        {
            Text = "任务";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(430, 330);
            string[] labels = { "日历", "主题", "截止日期", "提醒", "描述" };
            for (int i = 0; i < labels.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + i * 36), Size = new Size(94, 24) });
            }
            cboBoxCalendar = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 12), Width = 308 };
            txtBoxSummary = new TextBox { Location = new Point(110, 48), Width = 308 };
            ckBoxDue = new CheckBox { Location = new Point(110, 84), Width = 20 };
            dtPickerDue = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm", Location = new Point(134, 84), Width = 180 };
            ckBoxAlarm = new CheckBox { Location = new Point(110, 120), Width = 20 };
            dtPickerAlarm = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm", Location = new Point(134, 120), Width = 180 };
            buttonRS = new Button { Text = "声音", Location = new Point(322, 119), Width = 96 };
            buttonRS.Click += buttonRS_Click;
            txtBoxDescription = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Location = new Point(110, 156), Size = new Size(308, 120) };
            btnOk = new Button { Text = "确定", Location = new Point(246, 292) };
            btnOk.Click += btnOk_Click;
            Button btnCancel = new Button { Text = "取消", Location = new Point(332, 292) };
            btnCancel.Click += (s, e) => Close();
            Controls.AddRange(new System.Windows.Forms.Control[] { cboBoxCalendar, txtBoxSummary, ckBoxDue, dtPickerDue, ckBoxAlarm,
                dtPickerAlarm, buttonRS, txtBoxDescription, btnOk, btnCancel });
            CancelButton = btnCancel;
            ckBoxDue.CheckedChanged += (s, e) => dtPickerDue.Enabled = ckBoxDue.Checked;
            ckBoxAlarm.CheckedChanged += (s, e) => dtPickerAlarm.Enabled = buttonRS.Enabled = ckBoxAlarm.Checked;
            Load += FormTodoEdit_Load;
        }

        private void FormTodoEdit_Load(object sender, EventArgs e)
        {
            // An edited to-do stays in its own calendar.
            calendarsShow = calTodo != null ? new List<CalendarInfo> { calendar } : CalendarManager.Instance().GetTodoCalendars();
            foreach (CalendarInfo cal in calendarsShow)
            {
                cboBoxCalendar.Items.Add(cal.Name);
            }
            int index = calendarsShow.IndexOf(calendar);
            if (index < 0) index = calendarsShow.FindIndex(c => c.AsDefault);
            if (index < 0 && calendarsShow.Count > 0) index = 0;
            cboBoxCalendar.SelectedIndex = index;

            DateTime due = DateTime.Today.AddDays(1).AddHours(9);
            DateTime alarm = due;
            ckBoxDue.Checked = true;
            if (calTodo != null)
            {
                Todo todo = calTodo.ObjTodo;
                cboBoxCalendar.Enabled = false;
                txtBoxSummary.Text = todo.Summary == null ? "" : todo.Summary.Value;
                txtBoxDescription.Text = todo.Description == null ? "" : todo.Description.Value.Replace("\n", "\r\n");
                ckBoxDue.Checked = todo.Due != null;
                if (todo.Due != null) due = todo.Due.UTC.ToLocalTime();
                if (todo.Alarms != null && todo.Alarms.Count > 0 && todo.Alarms[0].Trigger != null && todo.Alarms[0].Trigger.DateTime != null)
                {
                    ckBoxAlarm.Checked = true;
                    alarm = todo.Alarms[0].Trigger.DateTime.UTC.ToLocalTime();
                }
                alarmNotShown = todo.Alarms != null && todo.Alarms.Count > 0 && !ckBoxAlarm.Checked;
                if (todo.Properties.ContainsKey("IsSoundReminder"))
                {
                    reminderSoundChecked = bool.Parse(todo.Properties["IsSoundReminder"].Value);
                    if (todo.Properties.ContainsKey("SoundPath") && reminderSoundChecked)
                    {
                        reminderSound = todo.Properties["SoundPath"].Value;
                    }
                }
            }
            dtPickerDue.Value = due;
            dtPickerAlarm.Value = alarm;
            dtPickerDue.Enabled = ckBoxDue.Checked;
            dtPickerAlarm.Enabled = buttonRS.Enabled = ckBoxAlarm.Checked;
            btnOk.Enabled = cboBoxCalendar.SelectedIndex >= 0;
        }

        private void buttonRS_Click(object sender, EventArgs e)
        {
            ReminderSoundPicker sp = new ReminderSoundPicker(reminderSound, reminderSoundChecked);
            sp.OnMsgReport += (path, isChecked) => { reminderSound = path; reminderSoundChecked = isChecked; };
            sp.ShowDialog();
        }

        static iCalDateTime ToUtc(DateTime local)
        {
            iCalDateTime dt = new iCalDateTime(new DateTime(local.Year, local.Month, local.Day, local.Hour, local.Minute, 0).ToUniversalTime());
            dt.IsUniversalTime = true;
            return dt;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (txtBoxSummary.Text.Length <= 0)
            {
                MessageBox.Show(Languages.FmtResString("formEventEdittxtBoxSummaryText"), Languages.FmtResString("StringWarning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                CalendarInfo cal = calendarsShow[cboBoxCalendar.SelectedIndex];
                if (!cal.CalObject.HasiCalObject)
                {
                    cal.CalObject.LoadFromIcs();
                }
                Todo todo = calTodo != null ? calTodo.ObjTodo : cal.CalObject.CreateTodo();
                todo.Summary = txtBoxSummary.Text;
                todo.Description = txtBoxDescription.Text.Replace("\r\n", "\n");
                todo.Due = ckBoxDue.Checked ? ToUtc(dtPickerDue.Value) : null;
                todo.Last_Modified = ToUtc(DateTime.Now);

                // An alarm the form did not show (a relative trigger) stays while the reminder is left unticked.
                while (todo.Alarms != null && todo.Alarms.Count > 0 && !(alarmNotShown && !ckBoxAlarm.Checked))
                {
                    todo.RemoveChild(todo.Alarms[0]);
                }
                if (ckBoxAlarm.Checked)
                {
                    // To-do alarms are absolute: TodoUC compares the trigger's time with the current minute.
                    Alarm alarm = new Alarm();
                    todo.AddAlarm(alarm);
                    alarm.Summary = todo.Summary;
                    alarm.Trigger = new Trigger();
                    alarm.Trigger.DateTime = ToUtc(dtPickerAlarm.Value);
                    if (!todo.Properties.ContainsKey("IsSoundReminder"))
                    {
                        new Property(todo, "IsSoundReminder", "");
                    }
                    todo.Properties["IsSoundReminder"].Value = reminderSoundChecked.ToString();
                    if (!todo.Properties.ContainsKey("SoundPath"))
                    {
                        new Property(todo, "SoundPath", "");
                    }
                    todo.Properties["SoundPath"].Value = reminderSound;
                }
                cal.CalObject.SaveTodo(todo);
            }
            catch (Exception ex)
            {
                SysLog.AddLog("Add or modify todo: " + ex.Message);
                MessageBox.Show(ex.Message, Languages.FmtResString("StringError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            XEventHandler.ShouldRefresh(RefreshType.Task | RefreshType.DayList);
            if (!fromMooCalendar && MainForm.MooCalendar != null)
            {
                MainForm.MooCalendar.RefreshData();
            }
            Close();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// 管理日历: the account's calendars; creates one on the server, deletes one, sets the default. Each change is
    /// saved to the calendar file and the views are redrawn.
    /// </summary>
    public class FormCalendarManagement : Form
    {
        /// <summary>
        /// Holds the single open instance. It is cleared on close only if it still refers to this
        /// form.
        /// </summary>
        public static FormCalendarManagement staticForm;

        string calendarFile;
        ListBox lstCalendars;
        TextBox txtBoxName;
        List<CalendarInfo> calendars = new List<CalendarInfo>();

        public FormCalendarManagement(string calendarFile)
        {
            this.calendarFile = calendarFile;
            Text = "管理日历";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 320);
            // List index i always corresponds to calendars[i]. LoadCalendars refills both
            // together.
            lstCalendars = new ListBox { Location = new Point(12, 12), Size = new Size(270, 250) };
            Button btnDefault = new Button { Text = "设为默认", Location = new Point(295, 12), Width = 93 };
            btnDefault.Click += btnDefault_Click;
            Button btnDelete = new Button { Text = "删除", Location = new Point(295, 48), Width = 93 };
            btnDelete.Click += btnDelete_Click;
            txtBoxName = new TextBox { Location = new Point(12, 280), Width = 270 };
            Button btnNew = new Button { Text = "新建", Location = new Point(295, 278), Width = 93 };
            btnNew.Click += btnNew_Click;
            Button btnClose = new Button { Text = "关闭", Location = new Point(295, 236), Width = 93 };
            btnClose.Click += (s, e) => Close();
            Controls.AddRange(new System.Windows.Forms.Control[] { lstCalendars, btnDefault, btnDelete, txtBoxName, btnNew, btnClose });
            // Esc closes the form.
            CancelButton = btnClose;
            FormClosed += (s, e) => { if (staticForm == this) staticForm = null; };
            LoadCalendars();
        }

        void LoadCalendars()
        {
            calendars = CalendarManager.Instance().GetAllCalendars();
            lstCalendars.Items.Clear();
            foreach (CalendarInfo cal in calendars)
            {
                // The " (默认)" suffix is display only. Selection works by index, not by text.
                lstCalendars.Items.Add(cal.AsDefault ? cal.Name + " (默认)" : cal.Name);
            }
        }

        void Changed()
        {
            // Save first, then tell the views, then reload the list, so every view reads the saved
            // state.
            CalendarManager.Instance().SaveToFile();
            XEventHandler.ShouldRefresh(RefreshType.Calendar | RefreshType.Appointment | RefreshType.Task);
            LoadCalendars();
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            // With nothing selected, the click does nothing.
            if (lstCalendars.SelectedIndex < 0) return;
            CalendarManager.Instance().SetDefaultCalendar(calendars[lstCalendars.SelectedIndex]);
            Changed();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lstCalendars.SelectedIndex < 0) return;
            CalendarInfo cal = calendars[lstCalendars.SelectedIndex];
            if (MessageBox.Show("删除日历 \"" + cal.Name + "\"?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // Changed runs even after a failed removal, so the list shows what the manager
            // actually holds.
            if (!CalendarManager.Instance().RemoveCalendarInfo(cal))
            {
                MessageBox.Show("删除日历失败", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Changed();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            string name = txtBoxName.Text.Trim();
            // A blank or whitespace-only name is ignored.
            if (name.Length == 0) return;
            Collection collection = new Collection
            {
                ID = Guid.NewGuid().ToString(),
                Name = name,
                Color = ColorTranslator.ToHtml(CalendarManager.GetDefaultColor())
            };
            // On failure the typed name is kept for a retry, and nothing is saved or refreshed.
            if (!CalendarManager.Instance().CreateNewCalendar(collection))
            {
                MessageBox.Show("新建日历失败", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            txtBoxName.Text = "";
            Changed();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel.Calendars;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// 常用日历: ticks the calendars in use (CalendarInfo.IsActive); OK saves the choice and redraws the views.
    /// </summary>
    public class FormCommon : Form
    {
        CheckedListBox lstCalendars;
        List<CalendarInfo> calendars;

        public FormCommon()
        {
            Text = "常用日历";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 300);
            lstCalendars = new CheckedListBox { CheckOnClick = true, Location = new Point(12, 12), Size = new Size(276, 236) };
            // The list is built once. Checked item i corresponds to calendars[i].
            calendars = CalendarManager.Instance().GetAllCalendars();
            foreach (CalendarInfo cal in calendars)
            {
                lstCalendars.Items.Add(cal.Name, cal.IsActive);
            }
            Button btnOk = new Button { Text = "确定", Location = new Point(122, 262) };
            btnOk.Click += btnOk_Click;
            // Cancel leaves every IsActive flag untouched.
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(208, 262) };
            Controls.AddRange(new System.Windows.Forms.Control[] { lstCalendars, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // This relies on the list being unsorted and unchanged since construction.
            for (int i = 0; i < calendars.Count; i++)
            {
                calendars[i].IsActive = lstCalendars.GetItemChecked(i);
            }
            // Save, then refresh the views, so handlers see the new choice.
            CalendarManager.Instance().SaveToFile();
            XEventHandler.ShouldRefresh(RefreshType.Calendar | RefreshType.Appointment | RefreshType.Task);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

using System;
using System.Windows.Forms;
using DDay.iCal.DataTypes;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Yearly recurrence: every N years on a month and day, read from the event's start.
    /// </summary>
    public class PageYearly : RecurrencePage
    {
        NumericUpDown numYears, numMonth, numDay;

        public PageYearly()
        {
            Add(new Label { Text = "每" }, 10, 12);
            numYears = Add(Number(1, 99), 50, 10, 60);
            Add(new Label { Text = "年的" }, 116, 12);
            numMonth = Add(Number(1, 12), 10, 50, 60);
            Add(new Label { Text = "月" }, 76, 52);
            numDay = Add(Number(1, 31), 110, 50, 60);
            Add(new Label { Text = "日" }, 176, 52);
            numMonth.Value = DateTime.Today.Month;
            numDay.Value = DateTime.Today.Day;
        }

        public void InitPageYearly(RecurrencePattern rp, iCalDateTime start)
        {
            numYears.Value = Math.Max(1, Math.Min(99, rp.Interval));
            numMonth.Value = rp.ByMonth.Count > 0 ? rp.ByMonth[0] : start.Value.Month;
            numDay.Value = rp.ByMonthDay.Count > 0 && rp.ByMonthDay[0] > 0 ? rp.ByMonthDay[0] : start.Value.Day;
        }

        public void SavePageYearly(ref RecurrencePattern rp)
        {
            ClearBy(rp);
            rp.Interval = (int)numYears.Value;
            rp.ByMonth.Add((int)numMonth.Value);
            rp.ByMonthDay.Add((int)numDay.Value);
        }
    }
}

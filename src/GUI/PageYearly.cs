/*
 * Edits the yearly form of a recurrence rule as an interval plus a month and a day of the month.
 * InitPageYearly takes month and day from the rule's BYMONTH and BYMONTHDAY when present, and from
 * the event start otherwise. SavePageYearly clears the BY lists and writes one entry to each.
 */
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
            numYears = Number(1, 99);
            numMonth = Number(1, 12);
            numDay = Number(1, 31);
            Row(new Label { Text = "每" }, numYears, new Label { Text = "年的" });
            Row(numMonth, new Label { Text = "月" }, numDay, new Label { Text = "日" });
        }

        /// <summary>
        /// Seeds month and day from a date, so day 15 of month 3 gives month 3 and day 15; the
        /// interval is left unchanged.
        /// </summary>
        public void ProposeDate(DateTime date)
        {
            numMonth.Value = date.Month;
            numDay.Value = date.Day;
        }

        public void InitPageYearly(RecurrencePattern rp, iCalDateTime start)
        {
            numYears.Value = Math.Max(1, Math.Min(99, rp.Interval));
            numMonth.Value = rp.ByMonth.Count > 0 ? rp.ByMonth[0] : start.Value.Month;
            // An empty BYMONTHDAY, or a negative day counted from the month's end, falls back to
            // the start's day.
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

/*
 * Edits the monthly form of a recurrence rule: either a fixed day of the month, stored in
 * BYMONTHDAY, or an nth weekday, stored as one BYDAY entry with an ordinal. InitPageMonthly picks
 * the option by whether the rule has any BYDAY entry. SavePageMonthly clears the BY lists, sets
 * the interval and writes back exactly one entry for the chosen option.
 */
using System;
using System.Windows.Forms;
using DDay.iCal.DataTypes;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Monthly recurrence: every N months on a day of the month, or on the first..fourth or last weekday of a kind.
    /// </summary>
    public class PageMonthly : RecurrencePage
    {
        RadioButton rdoDay, rdoWeekday;
        NumericUpDown numMonths, numDay;
        ComboBox cboOrdinal, cboWeekday;

        public PageMonthly()
        {
            numMonths = Number(1, 99);
            rdoDay = new RadioButton { Text = "第", Checked = true };
            numDay = Number(1, 31);
            rdoWeekday = new RadioButton { Text = "第" };
            cboOrdinal = Combo("一个", "二个", "三个", "四个", "最后一个");
            cboWeekday = Combo(WeekNames);
            Row(new Label { Text = "每" }, numMonths, new Label { Text = "个月" });
            Row(rdoDay, numDay, new Label { Text = "天" });
            Row(rdoWeekday, cboOrdinal, cboWeekday);
        }

        public void ProposeDate(DateTime date)
        {
            // Only the day of the month is proposed; the month interval and the selected option
            // are left as they are.
            numDay.Value = date.Day;
        }

        public void InitPageMonthly(RecurrencePattern rp)
        {
            numMonths.Value = Math.Max(1, Math.Min(99, rp.Interval));
            if (rp.ByDay.Count > 0)
            {
                // The ordinal comes from the BYDAY entry itself, else from the first BYSETPOS,
                // else defaults to 1. For example, BYDAY=2TU gives 2, and BYDAY=TU with
                // BYSETPOS=-1 gives -1.
                int n = rp.ByDay[0].Num != 0 ? rp.ByDay[0].Num : (rp.BySetPos.Count > 0 ? rp.BySetPos[0] : 1);
                rdoWeekday.Checked = true;
                // Ordinals 1..4 select items 0..3, and any negative value or one above 4 selects
                // item 4. So an ordinal of -2 is shown as item 4 and saved back as -1.
                cboOrdinal.SelectedIndex = n < 0 || n > 4 ? 4 : n - 1;
                // The weekday items follow DayOfWeek order with Sunday first, so the enum value is
                // the item index.
                cboWeekday.SelectedIndex = (int)rp.ByDay[0].DayOfWeek;
            }
            else
            {
                rdoDay.Checked = true;
                if (rp.ByMonthDay.Count > 0 && rp.ByMonthDay[0] > 0)
                {
                    // A negative day, counted from the month's end, is not shown, and the spinner
                    // keeps its previous value.
                    numDay.Value = Math.Min(31, rp.ByMonthDay[0]);
                }
            }
        }

        public void SavePageMonthly(ref RecurrencePattern rp)
        {
            ClearBy(rp);
            rp.Interval = (int)numMonths.Value;
            if (rdoWeekday.Checked)
            {
                // Item 4 is saved as -1, the last such weekday of the month; items 0..3 are saved
                // as 1..4.
                int n = cboOrdinal.SelectedIndex == 4 ? -1 : cboOrdinal.SelectedIndex + 1;
                rp.ByDay.Add(new DaySpecifier((DayOfWeek)cboWeekday.SelectedIndex, n));
            }
            else
            {
                rp.ByMonthDay.Add((int)numDay.Value);
            }
        }
    }
}

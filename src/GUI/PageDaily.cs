/*
 * Edits the daily form of a recurrence rule. InitPageDaily reads a rule into one of the two
 * options. SavePageDaily clears the BY lists and writes the chosen option back.
 */
using System;
using System.Windows.Forms;
using DDay.iCal.DataTypes;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Daily recurrence: every N days, or every weekday (stored as a weekly rule on Monday to Friday).
    /// </summary>
    public class PageDaily : RecurrencePage
    {
        RadioButton rdoEvery, rdoWeekday;
        NumericUpDown numDays;

        public PageDaily()
        {
            rdoEvery = new RadioButton { Text = "每", Checked = true };
            numDays = Number(1, 999);
            rdoWeekday = new RadioButton { Text = "每个工作日" };
            Row(rdoEvery, numDays, new Label { Text = "天" });
            Row(rdoWeekday);
        }

        public void InitPageDaily(RecurrencePattern rp)
        {
            // Any weekly rule is shown as the weekday option, and the day spinner keeps whatever
            // value it had.
            if (rp.Frequency == FrequencyType.Weekly)
            {
                rdoWeekday.Checked = true;
            }
            else
            {
                rdoEvery.Checked = true;
                // The interval is clamped to the spinner's 1..999 range, so 0 shows as 1 and 1500
                // shows as 999.
                numDays.Value = Math.Max(1, Math.Min(999, rp.Interval));
            }
        }

        public void SavePageDaily(ref RecurrencePattern rp)
        {
            ClearBy(rp);
            if (rdoWeekday.Checked)
            {
                rp.Frequency = FrequencyType.Weekly;
                rp.Interval = 1;
                // DayOfWeek numbers Sunday 0 to Saturday 6, so Monday..Friday adds exactly five
                // BYDAY entries.
                for (DayOfWeek d = DayOfWeek.Monday; d <= DayOfWeek.Friday; d++)
                {
                    rp.ByDay.Add(new DaySpecifier(d));
                }
            }
            else
            {
                // Only the interval is written here, and the BY lists stay empty after ClearBy.
                rp.Interval = (int)numDays.Value;
            }
        }
    }
}

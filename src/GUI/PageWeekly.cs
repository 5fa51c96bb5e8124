/*
 * Edits the weekly form of a recurrence rule using an interval spinner and seven weekday check
 * boxes indexed by DayOfWeek. InitPageWeekly clamps the interval and replaces the ticks only when
 * the rule lists days. SavePageWeekly writes the ticked days back as BYDAY, Monday first.
 */
using System;
using System.Windows.Forms;
using DDay.iCal.DataTypes;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Weekly recurrence: every N weeks on the ticked weekdays (Monday first).
    /// </summary>
    public class PageWeekly : RecurrencePage
    {
        NumericUpDown numWeeks;
        /// <summary>
        /// Indexed by DayOfWeek value with Sunday at 0, the same order as WeekNames.
        /// </summary>
        CheckBox[] days = new CheckBox[7];

        public PageWeekly()
        {
            numWeeks = Number(1, 99);
            Row(new Label { Text = "每" }, numWeeks, new Label { Text = "周的" });
            for (int d = 0; d < 7; d++)
            {
                days[d] = new CheckBox { Text = WeekNames[d] };
            }
            // Shown Monday first: days 1..4 on this line, then 5, 6 and Sunday on the next.
            Row(days[1], days[2], days[3], days[4]);
            Row(days[5], days[6], days[0]);
        }

        public void ClearAllChecked()
        {
            foreach (CheckBox c in days)
            {
                c.Checked = false;
            }
        }

        /// <summary>
        /// Only adds a tick; call ClearAllChecked first to replace the whole set.
        /// </summary>
        public void TickWeek(DayOfWeek day)
        {
            days[(int)day].Checked = true;
        }

        public void InitPageWeekly(RecurrencePattern rp)
        {
            numWeeks.Value = Math.Max(1, Math.Min(99, rp.Interval));
            // Without BYDAY the rule repeats on the start's weekday, which the form has ticked.
            if (rp.ByDay.Count > 0)
            {
                ClearAllChecked();
            }
            foreach (DaySpecifier ds in rp.ByDay)
            {
                TickWeek(ds.DayOfWeek);
            }
        }

        public void SavePageWeekly(ref RecurrencePattern rp)
        {
            ClearBy(rp);
            rp.Interval = (int)numWeeks.Value;
            // i runs 1..7 and i % 7 turns 7 into 0, so Sunday is written last. If no box is
            // ticked, no BYDAY entry is written.
            for (int i = 1; i <= 7; i++)
            {
                if (days[i % 7].Checked)
                {
                    rp.ByDay.Add(new DaySpecifier((DayOfWeek)(i % 7)));
                }
            }
        }
    }
}

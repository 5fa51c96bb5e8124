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
        CheckBox[] days = new CheckBox[7];

        public PageWeekly()
        {
            Add(new Label { Text = "每" }, 10, 12);
            numWeeks = Add(Number(1, 99), 50, 10, 60);
            Add(new Label { Text = "周的" }, 116, 12);
            for (int i = 0; i < 7; i++)
            {
                int d = (i + 1) % 7;
                days[d] = Add(new CheckBox { Text = WeekNames[d] }, 10 + (i % 4) * 100, 50 + (i / 4) * 34);
            }
        }

        public void ClearAllChecked()
        {
            foreach (CheckBox c in days)
            {
                c.Checked = false;
            }
        }

        public void TickWeek(DayOfWeek day)
        {
            days[(int)day].Checked = true;
        }

        public void InitPageWeekly(RecurrencePattern rp)
        {
            numWeeks.Value = Math.Max(1, Math.Min(99, rp.Interval));
            ClearAllChecked();
            foreach (DaySpecifier ds in rp.ByDay)
            {
                TickWeek(ds.DayOfWeek);
            }
        }

        public void SavePageWeekly(ref RecurrencePattern rp)
        {
            ClearBy(rp);
            rp.Interval = (int)numWeeks.Value;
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

using System;
using System.Collections.Generic;
using System.Globalization;
using DesktopiCalendar.Kernel.Calendars;

namespace DesktopiCalendar.Core
{
    /// <summary>One day of the event list with the events shown under it.</summary>
    public class DateItem
    {
        public DateItem(DateTime day)
        {
            Day = day;
        }

        public DateTime Day { get; private set; }

        public List<CalendarEvent> Components { get; } = new List<CalendarEvent>();

        /// <summary>The day header, e.g. "12月14日 星期一".</summary>
        public override string ToString()
        {
            return Day.ToString("M月d日 dddd", CultureInfo.GetCultureInfo("zh-CN"));
        }
    }
}

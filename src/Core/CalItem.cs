using System.Collections.Generic;
using DesktopiCalendar.Kernel.Calendars;

namespace DesktopiCalendar.Core
{
    /// <summary>One calendar of the to-do list with the to-dos shown under it.</summary>
    public class CalItem
    {
        public CalItem(CalendarInfo calendarInfo)
        {
            ObjCalendarInfo = calendarInfo;
        }

        public CalendarInfo ObjCalendarInfo { get; private set; }

        public List<CalendarTodo> Todos { get; } = new List<CalendarTodo>();

        public override string ToString()
        {
            return ObjCalendarInfo.Name;
        }
    }
}

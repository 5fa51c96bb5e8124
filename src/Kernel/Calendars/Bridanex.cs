using System.Collections.Generic;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// A signed-in account and its calendar categories.
    /// </summary>
    public class Bridanex
    {
        public string UnionID { get; set; }

        public List<CalendarCategory> ListCategory = new List<CalendarCategory>();
    }
}

using System;
using System.Collections.Generic;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// A named group of calendars in an account.
    /// </summary>
    public class CalendarCategory
    {
        public string Name { get; set; } = "Default";

        public string CategoryId { get; set; } = Guid.NewGuid().ToString();

        public List<CalendarInfo> ListItem = new List<CalendarInfo>();
    }
}

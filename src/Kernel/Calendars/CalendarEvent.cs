using System;
using DDay.iCal.Components;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// One occurrence of an event together with the calendar it belongs to, as shown in the lists.
    /// </summary>
    public class CalendarEvent
    {
        public CalendarEvent(CalendarInfo info, Occurrence occurrence)
        {
            ObjCalendarInfo = info;
            ObjOccurrence = occurrence;
        }

        public Occurrence ObjOccurrence { get; set; }

        public CalendarInfo ObjCalendarInfo { get; private set; }

        public bool IsReadOnly { get { return ObjCalendarInfo.IsReadOnly; } }

        /// <summary>
        /// Orders occurrences by start, then end, then summary.
        /// </summary>
        public static int CompareEvent(CalendarEvent x, CalendarEvent y)
        {
            int ret = x.ObjOccurrence.Period.StartTime.UTC.CompareTo(y.ObjOccurrence.Period.StartTime.UTC);
            if (ret == 0)
            {
                ret = x.ObjOccurrence.Period.EndTime.UTC.CompareTo(y.ObjOccurrence.Period.EndTime.UTC);
            }
            if (ret == 0)
            {
                ret = String.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
            }
            return ret;
        }

        /// <summary>
        /// The summary, after the local start time for a timed event.
        /// </summary>
        public override string ToString()
        {
            Event evt = ObjOccurrence == null ? null : ObjOccurrence.Component as Event;
            if (evt == null)
            {
                return "";
            }
            string summary = evt.Summary == null ? "" : evt.Summary.Value;
            if (evt.IsAllDay || ObjOccurrence.Period == null || ObjOccurrence.Period.StartTime == null)
            {
                return summary;
            }
            return ObjOccurrence.Period.StartTime.UTC.ToLocalTime().ToString("HH:mm") + " " + summary;
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DDay.iCal;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// A calendar held as an iCalendar object and kept in its local .ics file (CalendarInfo.LocalPath).
    /// Every edit is written to the file at once; the file's write time tells the sync thread of a local change.
    /// </summary>
    public abstract class BaseCalendar
    {
        protected CalendarInfo info;

        // Replaced as a whole by a sync, so that readers on other threads see either the old or the new calendar.
        protected volatile iCalendar ical;

        protected readonly object fileLock = new object();

        protected BaseCalendar(CalendarInfo info, iCalendar ical)
        {
            this.info = info;
            this.ical = ical;
            if (ical == null)
            {
                LoadFromIcs();
            }
        }

        public bool HasiCalObject { get { return ical != null; } }

        public iCalendar iCalObject { get { return ical; } }

        public IList<Event> Events { get { iCalendar cal = ical; return cal == null ? new List<Event>() : cal.Events; } }

        /// <summary>
        /// Brings the calendar in step with its server; true on success.
        /// </summary>
        public abstract bool SyncWithRemote();

        /// <summary>
        /// Event occurrences starting between start and end (both included).
        /// </summary>
        public List<Occurrence> GetEvents(iCalDateTime start, iCalDateTime end)
        {
            List<Occurrence> list = new List<Occurrence>();
            foreach (Event evt in Events.ToArray())
            {
                list.AddRange(evt.GetOccurrences(start, end));
            }
            return list;
        }

        public List<Todo> GetTodos()
        {
            iCalendar cal = ical;
            return cal == null ? new List<Todo>() : new List<Todo>(cal.Todos);
        }

        /// <summary>
        /// (Re)loads the calendar from the local file; a missing or unreadable file leaves no calendar.
        /// </summary>
        public void LoadFromIcs()
        {
            try
            {
                lock (fileLock)
                {
                    ical = File.Exists(info.LocalPath) ? LoadFromString(File.ReadAllText(info.LocalPath, Encoding.UTF8)) : null;
                }
            }
            catch (Exception ex)
            {
                SysLog.AddLog("Load " + info.LocalPath + ": " + ex.Message);
                ical = null;
            }
        }

        public void SaveToIcs()
        {
            iCalendar cal = ical;
            if (cal == null)
            {
                return;
            }
            lock (fileLock)
            {
                File.WriteAllText(info.LocalPath, cal.SerializeToString(), new UTF8Encoding(false));
            }
        }

        /// <summary>
        /// Sets the calendar property WISGUID to the CalendarID, by which CalendarManager maps the calendar back.
        /// </summary>
        public void AttachPropertiestoCalendar()
        {
            if (ical != null)
            {
                AttachProperties(ical);
            }
        }

        protected void AttachProperties(iCalendar cal)
        {
            if (cal.Properties["WISGUID"] != null)
            {
                cal.Properties["WISGUID"].Value = info.CalendarID;
            }
            else
            {
                new Property(cal, "WISGUID", info.CalendarID);
            }
        }

        /// <summary>
        /// A new event in this calendar, with a new UID and its creation stamps.
        /// </summary>
        public Event CreateEvent()
        {
            Event evt = new Event();
            Stamp(evt);
            ical.AddChild(evt);
            return evt;
        }

        public Todo CreateTodo()
        {
            Todo todo = new Todo();
            Stamp(todo);
            ical.AddChild(todo);
            return todo;
        }

        private static void Stamp(UniqueComponent c)
        {
            c.UID = Guid.NewGuid().ToString();
            c.DTStamp = new iCalDateTime(DateTime.UtcNow);
            c.Created = new iCalDateTime(DateTime.UtcNow);
        }

        /// <summary>
        /// Saves an edited event; one that is not in the calendar yet is added. DTSTAMP is renewed unless
        /// stamp is false.
        /// </summary>
        public void SaveEvent(Event evt, bool stamp = true)
        {
            SaveComponent(evt, stamp);
        }

        public void SaveTodo(Todo todo)
        {
            SaveComponent(todo, true);
        }

        private void SaveComponent(UniqueComponent c, bool stamp)
        {
            if (stamp)
            {
                c.DTStamp = new iCalDateTime(DateTime.UtcNow);
            }
            if (FindAll(c.UID.Value).Count == 0)
            {
                ical.AddChild(c);
            }
            SaveToIcs();
        }

        /// <summary>
        /// Saves one edited occurrence of a series: the occurrence is excluded from the series, and the
        /// edited copy becomes an event of its own.
        /// </summary>
        public void SaveExceptionEvent(CalendarEvent ce, Event edited)
        {
            Event master = (Event)ce.ObjOccurrence.Component;
            Period period = ce.ObjOccurrence.Period;
            if (master.ExDate == null)
            {
                master.AddSingleException(period.StartTime);
            }
            else
            {
                master.ExDate[0].Add(period.StartTime);
            }
            // The copy still starts with the series unless its times were edited.
            if (edited.DTStart.UTC == master.DTStart.UTC)
            {
                edited.DTStart = period.StartTime.Copy();
                edited.DTEnd = period.EndTime.Copy();
            }
            edited.RRule = null;
            edited.ExDate = null;
            Stamp(edited);
            ical.AddChild(edited);
            SaveToIcs();
        }

        /// <summary>
        /// Deletes the event with all its occurrences (every component with its UID).
        /// </summary>
        public void DeleteEvent(Event ev)
        {
            foreach (UniqueComponent c in FindAll(ev.UID.Value))
            {
                ical.RemoveChild(c);
            }
            SaveToIcs();
        }

        public void Remove(UniqueComponent c)
        {
            ical.RemoveChild(c);
            SaveToIcs();
        }

        public void DelCalendarCompletedTodos()
        {
            foreach (Todo todo in GetTodos())
            {
                if (todo.Status == TodoStatus.Completed)
                {
                    ical.RemoveChild(todo);
                }
            }
            SaveToIcs();
        }

        private List<UniqueComponent> FindAll(string uid)
        {
            List<UniqueComponent> list = new List<UniqueComponent>();
            foreach (Event e in ical.Events.ToArray())
            {
                if (e.UID != null && e.UID.Value == uid) list.Add(e);
            }
            foreach (Todo t in ical.Todos.ToArray())
            {
                if (t.UID != null && t.UID.Value == uid) list.Add(t);
            }
            return list;
        }

        public static iCalendar LoadFromString(string ics)
        {
            return iCalendar.LoadFromString(ics);
        }

        private static readonly string[] dayNames = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };

        /// <summary>
        /// Builds a VTIMEZONE from the Windows time zone: TZID is the standard name; STANDARD and DAYLIGHT
        /// follow the biases and the yearly change dates (only STANDARD without daylight saving).
        /// </summary>
        public static void CreateVTimeZone(Win32.TimeZoneInformation tzi, ref iCalTimeZone zone)
        {
            string std = Offset(-(tzi.bias + tzi.standardBias));
            string dst = Offset(-(tzi.bias + tzi.daylightBias));
            string text = "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nBEGIN:VTIMEZONE\r\nTZID:" + tzi.standardName + "\r\n";
            if (tzi.daylightDate.wMonth == 0)
            {
                text += ZonePart("STANDARD", std, std, null);
            }
            else
            {
                text += ZonePart("STANDARD", dst, std, tzi.standardDate) + ZonePart("DAYLIGHT", std, dst, tzi.daylightDate);
            }
            zone = LoadFromString(text + "END:VTIMEZONE\r\nEND:VCALENDAR\r\n").TimeZones[0];
        }

        private static string Offset(int minutes)
        {
            return (minutes < 0 ? "-" : "+") + (Math.Abs(minutes) / 60).ToString("00") + (Math.Abs(minutes) % 60).ToString("00");
        }

        private static string ZonePart(string name, string from, string to, Win32.SYSTEMTIME? change)
        {
            string text = "BEGIN:" + name + "\r\nDTSTART:16010101T";
            if (change == null)
            {
                text += "000000\r\n";
            }
            else
            {
                Win32.SYSTEMTIME t = change.Value;
                text += t.wHour.ToString("00") + t.wMinute.ToString("00") + "00\r\nRRULE:FREQ=YEARLY;BYMONTH=" + t.wMonth
                    + ";BYDAY=" + (t.wDay >= 5 ? -1 : t.wDay) + dayNames[t.wDayOfWeek] + "\r\n";
            }
            return text + "TZOFFSETFROM:" + from + "\r\nTZOFFSETTO:" + to + "\r\nEND:" + name + "\r\n";
        }
    }
}

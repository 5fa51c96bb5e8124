using System;
using System.Collections.Generic;
using System.Linq;
using DDay.iCal.Components;
using DesktopiCalendar.Kernel.Calendars;
using Xunit;

namespace DesktopiCalendar.Tests
{
    public class CalendarTests
    {
        public CalendarTests() { TestEnvironment.Init(); }

        static List<CalendarEvent> March(CalendarManager manager)
        {
            List<CalendarEvent> list = new List<CalendarEvent>();
            manager.GetEvents(list, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31, 23, 59, 59));
            return list;
        }

        static string[] Shown(List<CalendarEvent> list) =>
            list.Select(e => e.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().ToString("dd ") + e).ToArray();

        // The manager as the program loads it at the next start: state file and .ics files read again.
        static CalendarManager Reload() { TestCalendars.Reset(); return CalendarManager.Instance(); }

        [Fact]
        public void LoadsStateAndIcsAndListsTheMonthsOccurrences()
        {
            TestCalendars.Load(("work", TestCalendars.Sample), ("holidays-subscribe", TestCalendars.Sample.Replace("UID:", "UID:h-")));
            CalendarManager manager = Reload();
            List<CalendarInfo> calendars = manager.GetAllCalendars();
            Assert.Equal(new[] { "work", "holidays-subscribe" }, calendars.Select(c => c.CalendarID));
            CalendarInfo work = calendars[0];
            Assert.True(work.AsDefault && work.IsActive && !work.IsReadOnly && work.CalObject.HasiCalObject);
            Assert.True(calendars[1].IsReadOnly && !calendars[1].AsDefault);
            Assert.Equal(System.Drawing.Color.SteelBlue.ToArgb(), work.Color.ToArgb());

            calendars[1].IsActive = false; // inactive calendars are left out
            Assert.Equal(new[] { "02 08:00 Weekly standup", "09 08:00 Weekly standup", "10 09:00 Team meeting", "15 Holiday",
                "23 08:00 Weekly standup", "30 08:00 Weekly standup" }, Shown(March(manager)));
            Assert.All(March(manager), e => Assert.Same(work, e.ObjCalendarInfo));
            Assert.True(((Event)March(manager)[3].ObjOccurrence.Component).IsAllDay);
        }

        [Fact]
        public void DeletesAnEventOrOneOccurrenceOfASeries()
        {
            // The series without EXDATE too: eventUC adds the first exclusion with AddSingleException.
            foreach (string ics in new[] { TestCalendars.Sample, TestCalendars.Sample.Replace("EXDATE:20260316T080000\r\n", "") })
            {
                CalendarManager manager = TestCalendars.Load(("work", ics));
                List<CalendarEvent> events = March(manager);
                CalendarEvent single = events.First(e => e.ToString().EndsWith("Team meeting"));
                single.ObjCalendarInfo.CalObject.DeleteEvent((Event)single.ObjOccurrence.Component);

                // As eventUC deletes only the clicked occurrence (9 March) of a series.
                CalendarEvent old = events[1];
                DDay.iCal.DataTypes.iCalDateTime iTime = old.ObjOccurrence.Period.StartTime;
                Event ev = (Event)old.ObjOccurrence.Component;
                if (ev.ExDate == null) ev.AddSingleException(iTime);
                else ev.ExDate[0].Add(iTime.UTC);
                ev.Last_Modified = new DDay.iCal.DataTypes.iCalDateTime(DateTime.Now);
                old.ObjCalendarInfo.CalObject.SaveEvent(ev);

                string[] expected = ics.Contains("EXDATE")
                    ? new[] { "02 08:00 Weekly standup", "15 Holiday", "23 08:00 Weekly standup", "30 08:00 Weekly standup" }
                    : new[] { "02 08:00 Weekly standup", "15 Holiday", "16 08:00 Weekly standup", "23 08:00 Weekly standup", "30 08:00 Weekly standup" };
                Assert.Equal(expected, Shown(March(manager)));
                Assert.Equal(expected, Shown(March(Reload())));
            }
        }

        [Fact]
        public void DelCalendarCompletedTodosRemovesOnlyTheCompletedOnes()
        {
            CalendarInfo work = TestCalendars.Load(("work", TestCalendars.Sample)).GetAllCalendars()[0];
            Assert.Equal(2, work.CalObject.GetTodos().Count);
            work.CalObject.DelCalendarCompletedTodos();
            Assert.Equal(new[] { "Write report" }, work.CalObject.GetTodos().Select(t => t.Summary.Value));
            Assert.Equal(new[] { "Write report" }, Reload().GetAllCalendars()[0].CalObject.GetTodos().Select(t => t.Summary.Value));
            Assert.Equal(3, work.CalObject.Events.Count);
        }

        [Fact]
        public void CreatesAndSavesAnEventAndATodo()
        {
            BaseCalendar cal = TestCalendars.Load(("work", TestCalendars.Sample)).GetAllCalendars()[0].CalObject;
            Event evt = cal.CreateEvent();
            evt.Summary = "Dentist";
            evt.DTStart = new DDay.iCal.DataTypes.iCalDateTime(new DateTime(2026, 3, 12, 14, 0, 0).ToUniversalTime());
            evt.DTEnd = new DDay.iCal.DataTypes.iCalDateTime(new DateTime(2026, 3, 12, 15, 0, 0).ToUniversalTime());
            Assert.Same(cal.iCalObject, evt.iCalendar);
            cal.SaveEvent(evt, false);
            Todo todo = cal.CreateTodo();
            todo.Summary = "Call back";
            cal.SaveTodo(todo);
            Assert.NotEqual(evt.UID.Value, todo.UID.Value);

            CalendarManager manager = Reload();
            Assert.Contains("12 14:00 Dentist", Shown(March(manager)));
            Assert.Contains("Call back", manager.GetAllCalendars()[0].CalObject.GetTodos().Select(t => t.Summary.Value));
        }
    }
}

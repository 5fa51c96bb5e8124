/*
 * Checks the calendar kernel from files on disk. Each test writes calendars with
 * TestCalendars.Load, reads their occurrences for March 2026 through CalendarManager.GetEvents,
 * and checks them. Several tests compare the manager in memory with one read again through Reload.
 * Shown turns occurrences into "day text" strings so that expectations read like a month view.
 * xUnit builds a new instance for each test, so the constructor runs TestEnvironment.Init before
 * every test.
 */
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

        /// <summary>
        /// Fills a new list with what GetEvents finds in the window. The end is 23:59:59, so the
        /// whole of 31 March lies inside it.
        /// </summary>
        static List<CalendarEvent> March(CalendarManager manager)
        {
            List<CalendarEvent> list = new List<CalendarEvent>();
            manager.GetEvents(list, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31, 23, 59, 59));
            return list;
        }

        /// <summary>
        /// Prefixes each occurrence's ToString text with its local start day as two digits and a
        /// space. The expected strings show timed events as "08:00 Weekly standup" and all-day ones
        /// by summary alone, as in "15 Holiday".
        /// </summary>
        static string[] Shown(List<CalendarEvent> list) =>
            list.Select(e => e.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().ToString("dd ") + e).ToArray();

        // The manager as the program loads it at the next start: state file and .ics files read again.
        static CalendarManager Reload() { TestCalendars.Reset(); return CalendarManager.Instance(); }

        [Fact]
        public void LoadsStateAndIcsAndListsTheMonthsOccurrences()
        {
            // Prefixing every UID with h- gives the second calendar's events UIDs that differ from
            // those in work.
            TestCalendars.Load(("work", TestCalendars.Sample), ("holidays-subscribe", TestCalendars.Sample.Replace("UID:", "UID:h-")));
            CalendarManager manager = Reload();
            List<CalendarInfo> calendars = manager.GetAllCalendars();
            // The calendars are expected in the order they were passed to Load.
            Assert.Equal(new[] { "work", "holidays-subscribe" }, calendars.Select(c => c.CalendarID));
            CalendarInfo work = calendars[0];
            Assert.True(work.CalObject.HasiCalObject);
            // Colours are compared by ToArgb because Color equality also compares names.
            Assert.Equal(System.Drawing.Color.SteelBlue.ToArgb(), work.Color.ToArgb());

            calendars[1].IsActive = false; // inactive calendars are left out
            // The Monday 08:00 standup loses 16 March to the sample's EXDATE, which leaves 2, 9,
            // 23 and 30. The one-off meeting on the 10th and the all-day holiday on the 15th fall
            // between them in start order.
            Assert.Equal(new[] { "02 08:00 Weekly standup", "09 08:00 Weekly standup", "10 09:00 Team meeting", "15 Holiday",
                "23 08:00 Weekly standup", "30 08:00 Weekly standup" }, Shown(March(manager)));
            // Every occurrence must point to the very CalendarInfo object the manager listed.
            Assert.All(March(manager), e => Assert.Same(work, e.ObjCalendarInfo));
            // Index 3 is "15 Holiday", the all-day event.
            Assert.True(((Event)March(manager)[3].ObjOccurrence.Component).IsAllDay);
        }

        // A calendar without a path in the state file stops the load (Instance() throws) before the calendars after it are
        // loaded; the manager handed out next still removes calendars and searches past the unloaded one.
        [Fact]
        public void AManagerWhoseLoadFailedStillRemovesAndSearches()
        {
            CalendarManager manager = TestCalendars.Load(("work", TestCalendars.Sample), ("lost", TestCalendars.Sample), ("home", TestCalendars.Sample));
            // Clearing LocalPath and saving writes a state file whose second calendar has no path.
            manager.GetAllCalendars()[1].LocalPath = null;
            manager.SaveToFile();
            TestCalendars.Reset();
            // ThrowsAny also accepts subclasses of ArgumentException.
            Assert.ThrowsAny<ArgumentException>(() => CalendarManager.Instance());
            manager = CalendarManager.Instance();
            List<CalendarEvent> found = new List<CalendarEvent>();
            manager.GetSearchResult(found, "meeting");
            // Only work matches because home comes after the failing calendar and was never
            // loaded.
            Assert.Equal(new[] { "work" }, found.Select(e => e.ObjCalendarInfo.CalendarID));
            // Removing the pathless calendar is still expected to report success.
            Assert.True(manager.RemoveCalendarInfo(manager.GetAllCalendars()[1], false));
        }

        [Fact]
        public void DeletesAnEventOrOneOccurrenceOfASeries()
        {
            // The series without EXDATE too: eventUC adds the first exclusion with AddSingleException.
            foreach (string ics in new[] { TestCalendars.Sample, TestCalendars.Sample.Replace("EXDATE:20260316T080000\r\n", "") })
            {
                CalendarManager manager = TestCalendars.Load(("work", ics));
                List<CalendarEvent> events = March(manager);
                // Team meeting is the one-off event, so deleting it must remove it from the .ics
                // file straight away.
                CalendarEvent single = events.First(e => e.ToString().EndsWith("Team meeting"));
                single.ObjCalendarInfo.CalObject.DeleteEvent((Event)single.ObjOccurrence.Component);
                Assert.DoesNotContain("Team meeting", System.IO.File.ReadAllText(single.ObjCalendarInfo.LocalPath));

                // As eventUC deletes only the clicked occurrence (9 March) of a series.
                CalendarEvent old = events[1];
                DDay.iCal.DataTypes.iCalDateTime iTime = old.ObjOccurrence.Period.StartTime;
                Event ev = (Event)old.ObjOccurrence.Component;
                // A series without EXDATE gets its first exclusion this way. Otherwise the UTC
                // time is added to its first EXDATE list.
                if (ev.ExDate == null) ev.AddSingleException(iTime);
                else ev.ExDate[0].Add(iTime.UTC);
                ev.Last_Modified = new DDay.iCal.DataTypes.iCalDateTime(DateTime.Now);
                old.ObjCalendarInfo.CalObject.SaveEvent(ev);

                // With the sample's EXDATE, both 9 and 16 March are gone. Without it only 9 March
                // is gone, so 16 March stays.
                string[] expected = ics.Contains("EXDATE")
                    ? new[] { "02 08:00 Weekly standup", "15 Holiday", "23 08:00 Weekly standup", "30 08:00 Weekly standup" }
                    : new[] { "02 08:00 Weekly standup", "15 Holiday", "16 08:00 Weekly standup", "23 08:00 Weekly standup", "30 08:00 Weekly standup" };
                Assert.Equal(expected, Shown(March(manager)));
                // The same list after a reload proves the exclusion reached the file.
                Assert.Equal(expected, Shown(March(Reload())));
            }
        }

        [Fact]
        public void DelCalendarCompletedTodosRemovesOnlyTheCompletedOnes()
        {
            CalendarInfo work = TestCalendars.Load(("work", TestCalendars.Sample)).GetAllCalendars()[0];
            // The sample holds two to-dos, and one of them is completed.
            Assert.Equal(2, work.CalObject.GetTodos().Count);
            work.CalObject.DelCalendarCompletedTodos();
            Assert.Equal(new[] { "Write report" }, work.CalObject.GetTodos().Select(t => t.Summary.Value));
            // The reloaded calendar shows the same single to-do, so the removal was written to the
            // file.
            Assert.Equal(new[] { "Write report" }, Reload().GetAllCalendars()[0].CalObject.GetTodos().Select(t => t.Summary.Value));
            // Events are untouched by the to-do cleanup.
            Assert.Equal(3, work.CalObject.Events.Count);
        }

        // A TZID resolves through the calendar's VTIMEZONE (names compared without case), whose DAYLIGHT part begins on
        // the second Sunday of March (8 March 2026): +03:00 before it, +04:00 after.
        [Fact]
        public void TzidTimesFollowTheCalendarsVtimezone()
        {
            string ics = "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nBEGIN:VTIMEZONE\r\nTZID:TEST/ZONE\r\nBEGIN:STANDARD\r\n" +
                "DTSTART:19701025T030000\r\nRRULE:FREQ=YEARLY;BYMONTH=10;BYDAY=-1SU\r\nTZOFFSETFROM:+0400\r\nTZOFFSETTO:+0300\r\n" +
                "END:STANDARD\r\nBEGIN:DAYLIGHT\r\nDTSTART:19700308T020000\r\nRRULE:FREQ=YEARLY;BYMONTH=3;BYDAY=2SU\r\n" +
                "TZOFFSETFROM:+0300\r\nTZOFFSETTO:+0400\r\nEND:DAYLIGHT\r\nEND:VTIMEZONE\r\nBEGIN:VEVENT\r\nUID:tz-1\r\n" +
                "DTSTART;TZID=Test/Zone:20260304T100000\r\nDTEND;TZID=Test/Zone:20260304T110000\r\nRRULE:FREQ=WEEKLY;COUNT=2\r\n" +
                "SUMMARY:Call\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n";
            // 4 March comes before the DAYLIGHT start, so 10:00 at +03:00 is 07:00 UTC. 11 March
            // comes after it, so 10:00 at +04:00 is 06:00 UTC.
            Assert.Equal(new[] { new DateTime(2026, 3, 4, 7, 0, 0), new DateTime(2026, 3, 11, 6, 0, 0) },
                March(TestCalendars.Load(("work", ics))).Select(e => e.ObjOccurrence.Period.StartTime.UTC));
        }
    }
}

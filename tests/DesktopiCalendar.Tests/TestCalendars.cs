using System;
using System.IO;
using System.Reflection;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;

namespace DesktopiCalendar.Tests
{
    // Calendar fixture: a fresh CalendarManager state file (one account, one "Default" category) with the given CalDAV
    // calendars and their .ics files (and the "_bak" sync baselines), the first one the default; CalendarManager.Instance()
    // is then created anew from these files, as the program loads them at startup.
    public static class TestCalendars
    {
        public const string UnionId = "test-union";

        public static CalendarManager Load(params (string id, string ics)[] calendars)
        {
            TestEnvironment.Init();
            Setting setting = Setting.Instance();
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(setting.AppCalendarFile)));
            File.Delete(setting.AppCalendarFile);
            Reset();
            CalendarManager manager = CalendarManager.Instance(); // no state file: an empty manager
            manager.OpenId = "test-openid";
            manager.UnionId = UnionId;
            Bridanex account = new Bridanex { UnionID = UnionId };
            CalendarCategory category = new CalendarCategory { Name = "Default" };
            account.ListCategory.Add(category);
            string dir = Path.Combine(setting.AppCalendarData, UnionId);
            Directory.CreateDirectory(dir);
            for (int i = 0; i < calendars.Length; i++)
            {
                string path = Path.Combine(dir, Win32.HandleInvalidString(calendars[i].id) + ".ics");
                File.WriteAllText(path, calendars[i].ics);
                File.WriteAllText(path + "_bak", calendars[i].ics);
                category.ListItem.Add(new CalendarInfo
                {
                    CalendarID = calendars[i].id, Name = calendars[i].id, CalendarType = "CalDAV", LocalPath = path,
                    IsActive = true, AsDefault = i == 0, IsReadOnly = calendars[i].id.ToLower().EndsWith("subscribe"),
                    Color = System.Drawing.Color.SteelBlue, UpdateTimeOnServer = DateTime.UtcNow, AccessLevel = ""
                });
            }
            manager.ListAccount.Add(account);
            manager.SaveToFile();
            Reset();
            return CalendarManager.Instance();
        }

        // Forgets the singleton so that the next Instance() loads the state file again.
        public static void Reset()
        {
            typeof(CalendarManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            CalendarManager.SelectedCalendar = null;
        }

        // March 2026 in floating local time: a single timed event, an all-day event, a weekly series on Mondays
        // (2, 9, 16, 23, 30 March) whose 16 March occurrence is excluded by EXDATE; an open and a completed to-do.
        public const string Sample =
"BEGIN:VCALENDAR\r\nPRODID:-//Test//Sample//EN\r\nVERSION:2.0\r\n" +
"BEGIN:VEVENT\r\nUID:single-1\r\nDTSTAMP:20260301T000000Z\r\nDTSTART:20260310T090000\r\nDTEND:20260310T100000\r\n" +
"SUMMARY:Team meeting\r\nLOCATION:Room 1\r\nEND:VEVENT\r\n" +
"BEGIN:VEVENT\r\nUID:allday-1\r\nDTSTAMP:20260301T000000Z\r\nDTSTART;VALUE=DATE:20260315\r\nDTEND;VALUE=DATE:20260316\r\n" +
"SUMMARY:Holiday\r\nEND:VEVENT\r\n" +
"BEGIN:VEVENT\r\nUID:weekly-1\r\nDTSTAMP:20260301T000000Z\r\nDTSTART:20260302T080000\r\nDTEND:20260302T083000\r\n" +
"RRULE:FREQ=WEEKLY;COUNT=5\r\nEXDATE:20260316T080000\r\nSUMMARY:Weekly standup\r\nEND:VEVENT\r\n" +
"BEGIN:VTODO\r\nUID:todo-open\r\nDTSTAMP:20260301T000000Z\r\nDUE:20260320T170000\r\nSUMMARY:Write report\r\n" +
"STATUS:NEEDS-ACTION\r\nEND:VTODO\r\n" +
"BEGIN:VTODO\r\nUID:todo-done\r\nDTSTAMP:20260301T000000Z\r\nDUE:20260305T170000\r\nSUMMARY:Buy paper\r\n" +
"STATUS:COMPLETED\r\nEND:VTODO\r\n" +
"END:VCALENDAR\r\n";
    }
}

/*
 * Checks the event editor FormEventEdit and its recurrence pages. Ui reads private fields and
 * invokes private handlers by reflection, so a test fills the form's controls and calls
 * btnOk_Click as a click would. The constructor runs Install first so that the OK handler can be
 * compiled. Saved results are checked through the March window, on the manager in memory and on
 * one read again with Reload. The last test round-trips RRULE strings through each page's Init and
 * Save methods without a form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel.Calendars;
using Xunit;

namespace DesktopiCalendar.Tests
{
    // Drives Windows Forms dialogs as a user would: private controls are set and the OK handler is called.
    static class Ui
    {
        /// <summary>
        /// Covers instance members of either visibility, because the forms keep their controls and
        /// handlers private.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// A name with no field makes GetValue run on null and throw NullReferenceException. A
        /// field of another type throws InvalidCastException.
        /// </summary>
        public static T Get<T>(object form, string name) => (T)form.GetType().GetField(name, Any).GetValue(form);

        /// <summary>
        /// Handlers take (object, EventArgs), so a null sender and EventArgs.Empty are passed. An
        /// unknown handler name throws NullReferenceException.
        /// </summary>
        public static void Click(object form, string handler) =>
            form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { null, EventArgs.Empty });

        // Runs action and closes every MessageBox it shows (they would block under Xvfb); returns their texts.
        public static List<string> CloseMessageBoxes(Action action)
        {
            List<string> shown = new List<string>();
            // A Windows Forms timer ticks on the UI thread inside the message loop that a modal
            // box runs, so a tick can close the box while action is still waiting on it.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied first because closing a form changes that collection during
                // the loop.
                foreach (Form f in new ArrayList(Application.OpenForms))
                {
                    if (f.GetType().FullName.Contains("MessageBox"))
                    {
                        // The caption is recorded before the box is closed, in the order the boxes
                        // are found.
                        shown.Add(f.Text);
                        f.Close();
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return shown;
        }
    }

    // Stand-in for the WPF assembly Mono lacks: FormEventEdit.btnOk_Click reads LoginWindow.MeInfo, and Mono loads the
    // LoginWindow type (a WPF Window with an Image field) to compile that method. Test scaffolding only; nothing of WPF runs.
    static class WpfStandIn
    {
        /// <summary>
        /// Holds the dynamic assembly so that Install runs once and the resolve handler can return
        /// it.
        /// </summary>
        static Assembly fake;

        public static void Install()
        {
            // Returns at once when already installed or when the real PresentationFramework can be
            // found.
            if (fake != null || Type.GetType("System.Windows.Window, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") != null) return;
            fake = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(
                "PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"), AssemblyBuilderAccess.Run);
            ModuleBuilder module = ((AssemblyBuilder)fake).DefineDynamicModule("PresentationFramework");
            foreach (string name in new[] { "System.Windows.Window", "System.Windows.Controls.Image" })
                module.DefineType(name, TypeAttributes.Public | TypeAttributes.Class).CreateType();
            // The runtime raises AssemblyResolve only for assemblies it can't find. Returning null
            // for other names lets their load fail as before.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => e.Name.StartsWith("PresentationFramework,") ? fake : null;
        }
    }

    public class EventEditTests
    {
        /// <summary>
        /// A calendar with no components, used for calendars that must start empty.
        /// </summary>
        public const string Empty = "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Test//Empty//EN\r\nEND:VCALENDAR\r\n";

        public EventEditTests() { TestEnvironment.Init(); WpfStandIn.Install(); }

        static List<CalendarEvent> March(CalendarManager manager)
        {
            List<CalendarEvent> list = new List<CalendarEvent>();
            manager.GetEvents(list, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31, 23, 59, 59));
            return list;
        }

        static CalendarManager Reload() { TestCalendars.Reset(); return CalendarManager.Instance(); }

        // Runs action with the machine's time zone set to tz (Mono reads TZ), then restores it.
        static void InZone(string tz, Action action)
        {
            // old may be null, and setting null back removes TZ again.
            string old = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", tz);
            // Dropping the cached data makes TimeZoneInfo.Local be read again under the new TZ.
            TimeZoneInfo.ClearCachedData();
            try { action(); }
            finally { Environment.SetEnvironmentVariable("TZ", old); TimeZoneInfo.ClearCachedData(); }
        }

        // A new event form opened on the given day, loaded, with the summary typed in and the calendar chosen.
        static FormEventEdit NewEvent(DateTime day, string summary, string calendarName)
        {
            // A DateTime opens the form for a new event on that day.
            FormEventEdit form = new FormEventEdit(day);
            form.Show();
            ComboBox calendars = Ui.Get<ComboBox>(form, "cboBoxCalendar");
            // An unknown name gives IndexOf -1, which leaves no calendar chosen.
            calendars.SelectedIndex = calendars.Items.IndexOf(calendarName);
            Ui.Get<TextBox>(form, "txtBoxSummary").Text = summary;
            return form;
        }

        [Fact]
        public void NewEventIsSavedIntoTheChosenCalendar()
        {
            // home starts empty, so the only Dentist found must be the new event.
            CalendarManager manager = TestCalendars.Load(("work", TestCalendars.Sample), ("home", Empty));
            FormEventEdit form = NewEvent(new DateTime(2026, 3, 20), "Dentist", "home");
            Ui.Click(form, "btnOk_Click");
            // A successful save closes and disposes the form.
            Assert.True(form.IsDisposed);

            foreach (CalendarManager m in new[] { manager, Reload() })
            {
                CalendarEvent dentist = March(m).Single(e => ((Event)e.ObjOccurrence.Component).Summary.Value == "Dentist");
                Assert.Equal("home", dentist.ObjCalendarInfo.CalendarID);
                // No time is entered, so 08:00 to 08:30 are the form's defaults for a new event.
                Assert.Equal(new DateTime(2026, 3, 20, 8, 0, 0), dentist.ObjOccurrence.Period.StartTime.UTC.ToLocalTime());
                Assert.Equal(new DateTime(2026, 3, 20, 8, 30, 0), dentist.ObjOccurrence.Period.EndTime.UTC.ToLocalTime());
            }
        }

        [Fact]
        public void EmptySummaryIsRefusedAndNothingSaved()
        {
            CalendarManager manager = TestCalendars.Load(("work", TestCalendars.Sample));
            int before = manager.GetAllCalendars()[0].CalObject.Events.Count;
            FormEventEdit form = NewEvent(new DateTime(2026, 3, 20), "", "work");
            // The empty summary must bring up exactly one message box, which the timer closes.
            List<string> shown = Ui.CloseMessageBoxes(() => Ui.Click(form, "btnOk_Click"));
            Assert.Single(shown);
            // The form stays open with OK enabled so the summary can still be typed.
            Assert.False(form.IsDisposed);
            Assert.True(Ui.Get<Button>(form, "btnOk").Enabled);
            form.Close();
            Assert.Equal(before, manager.GetAllCalendars()[0].CalObject.Events.Count);
            // The event count is unchanged in memory and after a reload.
            Assert.Equal(before, Reload().GetAllCalendars()[0].CalObject.Events.Count);
        }

        // In the users' zone (UTC+8), so an UNTIL built from the UTC start time would lose the last day, 12 March.
        [Fact]
        public void WeeklyRuleFromPageWeeklyGivesTheWeeklyOccurrences() => InZone("Asia/Shanghai", () =>
        {
            CalendarManager manager = TestCalendars.Load(("work", Empty));
            FormEventEdit form = NewEvent(new DateTime(2026, 3, 2), "Gym", "work"); // a Monday
            Ui.Get<TabControl>(form, "tabControl1").SelectedIndex = 1; // the recurrence page, where the user picks the period
            Ui.Get<ComboBox>(form, "cboBoxPeriod").SelectedIndex = 2; // weekly: ticks Monday, the day the form opened on
            // Adding Thursday to the ticked Monday gives Mondays and Thursdays.
            Ui.Get<PageWeekly>(form, "objPageWeekly").TickWeek(DayOfWeek.Thursday);
            Ui.Get<RadioButton>(form, "rdoBtnUntil").Checked = true;
            // The end date, 12 March, is itself a Thursday and must be included.
            Ui.Get<DateTimePicker>(form, "dtPickerEnd").Value = new DateTime(2026, 3, 12);
            Ui.Click(form, "btnOk_Click");

            foreach (CalendarManager m in new[] { manager, Reload() })
            {
                // The expected days are Mondays 2 and 9 and Thursdays 5 and 12, each starting
                // 08:00 local, which in UTC+8 is 00:00 UTC of the same day.
                Assert.Equal(new[] { 2, 5, 9, 12 }, March(m).Select(e => e.ObjOccurrence.Period.StartTime.UTC.ToLocalTime())
                    .Select(t => { Assert.Equal(8, t.Hour); return t.Day; }));
            }
        });

        // The recurrence pages propose the date the form opened with: an edited event's own date (Tuesday 10 March),
        // the start's weekday for a weekly rule without BYDAY (the Monday standup), a new event's day.
        [Fact]
        public void RecurrencePagesProposeTheDateTheFormOpenedWith()
        {
            List<CalendarEvent> march = March(TestCalendars.Load(("work", TestCalendars.Sample)));
            // Opens the form on the first March occurrence with that summary and switches to
            // weekly. It then reads the page's private day boxes, which the expectations show are
            // indexed by DayOfWeek, with 0 for Sunday.
            int[] TickedDays(string summary)
            {
                FormEventEdit edit = new FormEventEdit(march.First(e => ((Event)e.ObjOccurrence.Component).Summary.Value == summary));
                edit.Show();
                Ui.Get<ComboBox>(edit, "cboBoxPeriod").SelectedIndex = 2;
                CheckBox[] days = Ui.Get<CheckBox[]>(Ui.Get<PageWeekly>(edit, "objPageWeekly"), "days");
                edit.Close();
                return Enumerable.Range(0, 7).Where(d => days[d].Checked).ToArray();
            }
            Assert.Equal(new[] { (int)DayOfWeek.Tuesday }, TickedDays("Team meeting"));
            Assert.Equal(new[] { (int)DayOfWeek.Monday }, TickedDays("Weekly standup"));

            FormEventEdit form = NewEvent(new DateTime(2026, 5, 20), "Anniversary", "work");
            ComboBox period = Ui.Get<ComboBox>(form, "cboBoxPeriod");
            // The period indices are 2 for weekly, 3 for monthly and 4 for yearly.
            period.SelectedIndex = 3;
            Assert.Equal(20, Ui.Get<NumericUpDown>(Ui.Get<PageMonthly>(form, "objPageMonthly"), "numDay").Value);
            period.SelectedIndex = 4;
            PageYearly yearly = Ui.Get<PageYearly>(form, "objPageYearly");
            // The yearly page proposes month 5 and day 20 of 20 May. NumericUpDown values are
            // decimals, hence 5m and 20m.
            Assert.Equal(new[] { 5m, 20m }, new[] { Ui.Get<NumericUpDown>(yearly, "numMonth").Value, Ui.Get<NumericUpDown>(yearly, "numDay").Value });
            form.Close();
        }

        // The location holds one semicolon: a place name, not "name;latitude;longitude".
        [Fact]
        public void EditingAnEventChangesIt()
        {
            // The .ics escape \; in LOCATION must reach the text box as a plain semicolon.
            CalendarManager manager = TestCalendars.Load(("work", TestCalendars.Sample.Replace("Room 1", "Room 1\\;east")));
            CalendarEvent meeting = March(manager).Single(e => ((Event)e.ObjOccurrence.Component).Summary.Value == "Team meeting");
            FormEventEdit form = new FormEventEdit(meeting);
            form.Show();
            Assert.Equal("Room 1;east", Ui.Get<TextBox>(form, "txtBoxLocation").Text);
            Ui.Get<TextBox>(form, "txtBoxSummary").Text = "Team meeting (moved)";
            Ui.Get<DateTimePicker>(form, "dtPickerToDate").Value = new DateTime(2026, 3, 11);
            // Both dates move to Wednesday 11 March, and the 09:00 to 10:00 times are expected to
            // stay.
            Ui.Get<DateTimePicker>(form, "dtPickerFromDate").Value = new DateTime(2026, 3, 11);
            Ui.Click(form, "btnOk_Click");

            foreach (CalendarManager m in new[] { manager, Reload() })
            {
                // The old summary must be gone, which shows the event was changed rather than
                // copied.
                Assert.DoesNotContain(March(m), e => ((Event)e.ObjOccurrence.Component).Summary.Value == "Team meeting");
                CalendarEvent moved = March(m).Single(e => ((Event)e.ObjOccurrence.Component).Summary.Value == "Team meeting (moved)");
                Assert.Equal(new DateTime(2026, 3, 11, 9, 0, 0), moved.ObjOccurrence.Period.StartTime.UTC.ToLocalTime());
                Assert.Equal(new DateTime(2026, 3, 11, 10, 0, 0), moved.ObjOccurrence.Period.EndTime.UTC.ToLocalTime());
                // The semicolon must survive both the save and the reload.
                Assert.Equal("Room 1;east", ((Event)moved.ObjOccurrence.Component).Location.Value);
            }
        }

        // Monday 9 March of the weekly standup edited alone: its category and alarm go to that occurrence, not the series.
        [Fact]
        public void EditingOneOccurrenceLeavesTheSeries()
        {
            CalendarManager manager = TestCalendars.Load(("work", TestCalendars.Sample));
            bool Ninth(CalendarEvent e) => e.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().Day == 9;
            FormEventEdit form = new FormEventEdit(March(manager).Single(e => ((Event)e.ObjOccurrence.Component).Summary.Value == "Weekly standup" && Ninth(e)));
            form.IsEditSerial = false;
            form.Show();
            Ui.Get<ComboBox>(form, "cboBoxCategory").SelectedItem = "Meeting";
            Ui.Get<ComboBox>(form, "cboBoxAlarm").SelectedIndex = 1;
            Ui.Click(form, "btnOk_Click");

            foreach (CalendarManager m in new[] { manager, Reload() })
            {
                List<CalendarEvent> standups = March(m).Where(e => ((Event)e.ObjOccurrence.Component).Summary.Value == "Weekly standup").ToList();
                // Days are sorted before comparing, so the test doesn't depend on where the edited
                // occurrence is listed. 16 March stays excluded.
                Assert.Equal(new[] { 2, 9, 23, 30 }, standups.Select(e => e.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().Day).OrderBy(d => d));
                foreach (CalendarEvent e in standups)
                {
                    Event c = (Event)e.ObjOccurrence.Component;
                    // Categories and Alarms may be null on the untouched occurrences, hence ?. and
                    // ?? 0.
                    Assert.Equal(Ninth(e) ? "Meeting" : null, c.Categories?[0].Values[0].Value);
                    Assert.Equal(Ninth(e) ? 1 : 0, c.Alarms?.Count ?? 0);
                }
            }
        }
        // Each page shows a rule and writes it back (SaveRecurrence sets FREQ itself before Save*, as here).
        [Fact]
        public void RecurrencePagesReadAndWriteTheirRules()
        {
            // Loads rule into a page with init, then saves into a new pattern with the same FREQ
            // that already holds INTERVAL=9 and BYMONTH=2. The result shows which parts the page
            // writes and which it clears.
            string Round(string rule, Action<RecurrencePattern> init, Action<RecurrencePattern> save)
            {
                RecurrencePattern rp = new RecurrencePattern(rule);
                init(rp);
                rp = new RecurrencePattern(rule.Split(';')[0] + ";INTERVAL=9;BYMONTH=2"); // an older rule: each value must be written
                save(rp);
                return rp.ToString();
            }
            PageDaily daily = new PageDaily();
            Assert.Equal("FREQ=DAILY;INTERVAL=3", Round("FREQ=DAILY;INTERVAL=3", daily.InitPageDaily, r => daily.SavePageDaily(ref r)));
            string weekdays = "FREQ=WEEKLY;BYDAY=MO,TU,WE,TH,FR";
            // The weekday rule is shown on the daily page. Although the pattern is set to Daily
            // before saving, it comes back as WEEKLY with BYDAY and without INTERVAL.
            Assert.Equal(weekdays, Round(weekdays, daily.InitPageDaily, r => { r.Frequency = FrequencyType.Daily; daily.SavePageDaily(ref r); }));
            PageWeekly weekly = new PageWeekly();
            weekly.TickWeek(DayOfWeek.Wednesday); // as FormEventEdit does before InitPageWeekly
            // Days come back in Monday-first order, MO,FR,SU, whatever order they were read in.
            // Init clears the Wednesday ticked first.
            Assert.Equal("FREQ=WEEKLY;INTERVAL=2;BYDAY=MO,FR,SU", Round("FREQ=WEEKLY;INTERVAL=2;BYDAY=SU,FR,MO", weekly.InitPageWeekly, r => weekly.SavePageWeekly(ref r)));
            PageMonthly monthly = new PageMonthly();
            Assert.Equal("FREQ=MONTHLY;BYMONTHDAY=15", Round("FREQ=MONTHLY;BYMONTHDAY=15", monthly.InitPageMonthly, r => monthly.SavePageMonthly(ref r)));
            Assert.Equal("FREQ=MONTHLY;BYDAY=-1FR", Round("FREQ=MONTHLY;BYDAY=-1FR", monthly.InitPageMonthly, r => monthly.SavePageMonthly(ref r)));
            // BYDAY=TU with BYSETPOS=2 is written back in the shorter form 2TU, the second
            // Tuesday.
            Assert.Equal("FREQ=MONTHLY;BYDAY=2TU", Round("FREQ=MONTHLY;BYDAY=TU;BYSETPOS=2", monthly.InitPageMonthly, r => monthly.SavePageMonthly(ref r)));
            PageYearly yearly = new PageYearly();
            // A bare YEARLY rule takes its month and day from the start date given to
            // InitPageYearly, 4 July. That replaces the older BYMONTH=2 with BYMONTH=7 and adds
            // BYMONTHDAY=4.
            Assert.Equal("FREQ=YEARLY;BYMONTH=7;BYMONTHDAY=4", Round("FREQ=YEARLY", r => yearly.InitPageYearly(r, new iCalDateTime(new DateTime(2026, 7, 4))),
                r => yearly.SavePageYearly(ref r)));
        }
    }
}

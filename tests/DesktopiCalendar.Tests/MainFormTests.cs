/*
 * Drives MainForm through its views: each test loads calendar text with TestCalendars, shows the
 * form, sets SelectedDate and the view, and reads the summary column of listEvents to see which
 * events each view holds. The second test swaps the loaded text and checks that RefreshData,
 * called through the MainForm.MooCalendar static, and XEventHandler.OnComponentChanged both
 * rebuild the list, and that closing the form clears that static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using Jalveren.BigCalendar.Core;
using Jalveren.BigCalendar.Forms;
using Xunit;

namespace DesktopiCalendar.Tests
{
    public class MainFormTests
    {
        // The sample with one more event, on Thursday 12 March.
        static readonly string WithDentist = TestCalendars.Sample.Replace("END:VCALENDAR",
            "BEGIN:VEVENT\r\nUID:new-1\r\nDTSTAMP:20260301T000000Z\r\nDTSTART:20260312T140000\r\nDTEND:20260312T150000\r\n" +
            "SUMMARY:Dentist\r\nEND:VEVENT\r\nEND:VCALENDAR");

        public MainFormTests() { TestEnvironment.Init(); }

        /// <summary>
        /// Returns the text of column 2 of each listEvents row, in list order; Find searches the
        /// whole control tree, and indexing [0] throws if no control has that name.
        /// </summary>
        static List<string> Listed(MainForm form) =>
            ((ListView)form.Controls.Find("listEvents", true)[0]).Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).ToList();

        /// <summary>
        /// Sets the combo's index to the enum's number, so the combo's items must follow the order
        /// of ViewType.
        /// </summary>
        static void View(MainForm form, ViewType view) => ((ComboBox)form.Controls.Find("comboView", true)[0]).SelectedIndex = (int)view;

        [Fact]
        public void ListsTheEventsOfItsView()
        {
            TestCalendars.Load(("cal-1", TestCalendars.Sample));
            using (MainForm form = new MainForm(false))
            {
                form.Show();
                form.SelectedDate = new DateTime(2026, 3, 10);
                List<string> month = Listed(form);
                // Six rows: the meeting, the holiday and four standups, since a recurring event
                // gets one row for each occurrence in the month.
                Assert.Equal(6, month.Count);
                Assert.Contains("Team meeting", month);
                Assert.Contains("Holiday", month);
                Assert.Equal(4, month.Count(s => s == "Weekly standup"));
                Assert.Equal(2, ((ListBox)form.Controls.Find("listTodos", true)[0]).Items.Count);

                Setting.Instance().ObjGeneralSetting.IsStartFromSunday = true; // Sunday 8 to Saturday 14 March
                View(form, ViewType.Week);
                Assert.Equal(new[] { "Team meeting", "Weekly standup" }, Listed(form).OrderBy(s => s));

                View(form, ViewType.Day);
                form.SelectedDate = new DateTime(2026, 3, 9);
                Assert.Equal(new[] { "Weekly standup" }, Listed(form));
                // Single throws unless the form has exactly one FlowLayoutPanel holding one button
                // labelled >; clicking it moves the day view one day on from Monday 9 March.
                form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == ">").PerformClick();
                Assert.Equal(new[] { "Team meeting" }, Listed(form)); // Tuesday 10 March

                View(form, ViewType.List);
                form.SelectedDate = new DateTime(2026, 3, 20);
                Assert.Equal(new[] { "Weekly standup", "Weekly standup" }, Listed(form));
            }
        }

        [Fact]
        public void ShowsANewEventAfterRefreshDataAndOnComponentChanged()
        {
            TestCalendars.Load(("cal-1", TestCalendars.Sample));
            // The form is also stored in the static MooCalendar, which RefreshData is called
            // through and which closing the form sets back to null.
            MainForm form = MainForm.MooCalendar = new MainForm(false);
            form.Show();
            form.SelectedDate = new DateTime(2026, 3, 10);
            Assert.DoesNotContain("Dentist", Listed(form));
            // The Dentist event falls on 12 March, inside the month of the selected date, so the
            // month view shows it once refreshed.
            TestCalendars.Load(("cal-1", WithDentist));
            MainForm.MooCalendar.RefreshData();
            Assert.Contains("Dentist", Listed(form));

            TestCalendars.Load(("cal-1", TestCalendars.Sample));
            XEventHandler.OnComponentChanged();
            Assert.DoesNotContain("Dentist", Listed(form));
            form.Close();
            Assert.Null(MainForm.MooCalendar);
        }
    }
}

/*
 * Checks three dialogs through their private controls and handlers using Ui: calendar management,
 * the calendars-in-use form and the pop-up reminders. The two form tests read the lists the forms
 * show and change them. They then read the saved state back through Reloaded, which resets the
 * loaded calendars and calls Instance again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DesktopiCalendar.GUI;
using DesktopiCalendar.GUI.TaskbarNotifier;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Xunit;

namespace DesktopiCalendar.Tests
{
    public class DialogTests
    {
        public DialogTests() { TestEnvironment.Init(); }

        static List<CalendarInfo> Reloaded()
        {
            TestCalendars.Reset();
            return CalendarManager.Instance().GetAllCalendars();
        }

        [Fact]
        public void FormCalendarManagementSetsTheDefaultCalendar()
        {
            TestCalendars.Load(("work", EventEditTests.Empty), ("home", EventEditTests.Empty));
            FormCalendarManagement form = new FormCalendarManagement(Setting.Instance().AppCalendarFile);
            FormCalendarManagement.staticForm = form;
            form.Show();
            ListBox list = Ui.Get<ListBox>(form, "lstCalendars");
            // The default calendar's entry carries the suffix (默认), and at first it is the first
            // calendar.
            Assert.Equal(new[] { "work (默认)", "home" }, list.Items.Cast<string>());
            list.SelectedIndex = 1;
            Ui.Click(form, "btnDefault_Click");
            Assert.Equal(new[] { "work", "home (默认)" }, list.Items.Cast<string>());
            form.Close();
            // Closing the form clears the static reference the test set.
            Assert.Null(FormCalendarManagement.staticForm);

            Assert.Equal(new[] { false, true }, Reloaded().Select(c => c.AsDefault));
        }

        [Fact]
        public void FormCommonSavesTheCalendarsInUse()
        {
            TestCalendars.Load(("work", EventEditTests.Empty), ("home", EventEditTests.Empty)).GetAllCalendars()[0].IsActive = false;
            FormCommon form = new FormCommon();
            form.Show();
            CheckedListBox list = Ui.Get<CheckedListBox>(form, "lstCalendars");
            // The inactive calendar must show unchecked and the active one checked.
            Assert.True(!list.GetItemChecked(0) && list.GetItemChecked(1));
            list.SetItemChecked(0, true);
            list.SetItemChecked(1, false);
            Ui.Click(form, "btnOk_Click");

            Assert.Equal(new[] { true, false }, Reloaded().Select(c => c.IsActive));
        }

        [Fact]
        public void NotifiersShowsAReminder()
        {
            Notifiers notifiers = new Notifiers();
            notifiers.AddNotifier("任务", "09:30\nRenew passport", "");
            // A sound file that doesn't exist must not stop the pop-up from showing.
            notifiers.AddNotifier("事件", "09:30\nDentist", "/no/such/file.wav");
            Form[] popups = Application.OpenForms.Cast<Form>()
                .Where(f => f.Controls.OfType<Label>().Any(l => l.Text.StartsWith("09:30\n"))).ToArray();
            Assert.Equal(2, popups.Length);
            Assert.True(popups.All(p => p.Visible && p.TopMost));
            // The title passed first is expected as the text of the pop-up's first control.
            Assert.Equal("任务", popups[0].Controls[0].Text);
            Assert.True(popups[1].Bottom <= popups[0].Top); // stacked upwards
            foreach (Form p in popups) p.Close();
        }
    }
}

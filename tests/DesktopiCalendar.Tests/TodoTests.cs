using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DesktopiCalendar.Core;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel.Calendars;
using Xunit;

namespace DesktopiCalendar.Tests
{
    public class TodoTests
    {
        public TodoTests() { TestEnvironment.Init(); }

        /// <summary>
        /// Single throws unless exactly one loaded calendar has the id.
        /// </summary>
        static CalendarInfo Reloaded(string id)
        {
            TestCalendars.Reset();
            return CalendarManager.Instance().GetAllCalendars().Single(c => c.CalendarID == id);
        }

        [Fact]
        public void FormTodoEditSavesANewTodoWithItsAlarm()
        {
            CalendarManager manager = TestCalendars.Load(("work", TestCalendars.Sample), ("home", EventEditTests.Empty), ("club", EventEditTests.Empty));
            // Load makes the first calendar the default; moving the default to the third shows
            // that the form's preselection follows the default, not list order.
            manager.SetDefaultCalendar(manager.GetAllCalendars()[2]);
            FormTodoEdit form = new FormTodoEdit((CalendarInfo)null, false, 0);
            form.Show();
            ComboBox calendars = Ui.Get<ComboBox>(form, "cboBoxCalendar");
            Assert.Equal("club", calendars.SelectedItem); // the default calendar
            // Picking another calendar checks that the to-do is saved where the combo points, not
            // in the default.
            calendars.SelectedIndex = calendars.Items.IndexOf("home");
            Ui.Get<TextBox>(form, "txtBoxSummary").Text = "Renew passport";
            Ui.Get<TextBox>(form, "txtBoxDescription").Text = "Photos\r\nForm";
            Ui.Get<DateTimePicker>(form, "dtPickerDue").Value = new DateTime(2026, 4, 1, 17, 0, 0);
            Ui.Get<CheckBox>(form, "ckBoxAlarm").Checked = true;
            Ui.Get<DateTimePicker>(form, "dtPickerAlarm").Value = new DateTime(2026, 4, 1, 9, 30, 0);
            Ui.Click(form, "btnOk_Click");
            Assert.True(form.IsDisposed);

            Todo todo = Reloaded("home").CalObject.GetTodos().Single();
            Assert.Equal("Renew passport", todo.Summary.Value);
            // The CRLF typed into the box comes back as a bare LF.
            Assert.Equal("Photos\nForm", todo.Description.Value);
            // Due and alarm times are compared as local times after converting the stored UTC.
            Assert.Equal(new DateTime(2026, 4, 1, 17, 0, 0), todo.Due.UTC.ToLocalTime());
            Assert.Equal(new DateTime(2026, 4, 1, 9, 30, 0), todo.Alarms[0].Trigger.DateTime.UTC.ToLocalTime());
            // The sound flag is kept as a custom property holding the text "False".
            Assert.Equal("False", todo.Properties["IsSoundReminder"].Value);
        }

        [Fact]
        public void FormTodoEditChangesAnExistingTodo()
        {
            CalendarInfo work = TestCalendars.Load(("work", TestCalendars.Sample)).GetAllCalendars()[0];
            Todo report = work.CalObject.GetTodos().Single(t => t.Summary.Value == "Write report");
            FormTodoEdit form = new FormTodoEdit(new CalendarTodo(work, report), false);
            form.Show();
            Assert.Equal("Write report", Ui.Get<TextBox>(form, "txtBoxSummary").Text);
            Assert.Equal(new DateTime(2026, 3, 20, 17, 0, 0), Ui.Get<DateTimePicker>(form, "dtPickerDue").Value);
            Ui.Get<TextBox>(form, "txtBoxSummary").Text = "Write the report";
            Ui.Click(form, "btnOk_Click");

            // Exactly two to-dos remain: the edit renamed one in place and left the other alone.
            Assert.Equal(new[] { "Buy paper", "Write the report" },
                Reloaded("work").CalObject.GetTodos().Select(t => t.Summary.Value).OrderBy(s => s));
        }

        // An alarm the form does not show (relative to the due time) stays when only the description is edited.
        [Fact]
        public void FormTodoEditKeepsAnAlarmItDoesNotShow()
        {
            // Adds an alarm 30 minutes before the end of the open to-do, placed after its STATUS
            // line so that it sits inside that VTODO.
            string ics = TestCalendars.Sample.Replace("STATUS:NEEDS-ACTION\r\n",
                "STATUS:NEEDS-ACTION\r\nBEGIN:VALARM\r\nACTION:DISPLAY\r\nDESCRIPTION:Due\r\nTRIGGER;RELATED=END:-PT30M\r\nEND:VALARM\r\n");
            CalendarInfo work = TestCalendars.Load(("work", ics)).GetAllCalendars()[0];
            FormTodoEdit form = new FormTodoEdit(new CalendarTodo(work, work.CalObject.GetTodos().Single(t => t.Summary.Value == "Write report")), false);
            form.Show();
            Assert.False(Ui.Get<CheckBox>(form, "ckBoxAlarm").Checked);
            Ui.Get<TextBox>(form, "txtBoxDescription").Text = "Two pages";
            Ui.Click(form, "btnOk_Click");

            Todo report = Reloaded("work").CalObject.GetTodos().Single(t => t.Summary.Value == "Write report");
            Assert.Equal("Two pages", report.Description.Value);
            // The alarm survives, and its trigger is still relative to the end.
            Assert.Equal("END", report.Alarms.Single().Trigger.Related);
        }

        // The list's check box: completing a to-do stores STATUS:COMPLETED with its time, unticking takes both back;
        // a read-only calendar's to-do is not changed.
        [Fact]
        public void IsCompletedMarksTheTodoOnDisk()
        {
            // The second id ends in "subscribe", which Load marks read-only.
            TestCalendars.Load(("work", TestCalendars.Sample), ("holidays-subscribe", TestCalendars.Sample));
            // Each call reads the calendar from disk again, so every assertion sees what the
            // setter stored.
            CalendarTodo Report(string id)
            {
                CalendarInfo cal = Reloaded(id);
                return new CalendarTodo(cal, cal.CalObject.GetTodos().Single(t => t.Summary.Value == "Write report"));
            }
            // The setter stores at once; there is no separate save step.
            Report("work").IsCompleted = true;
            CalendarTodo done = Report("work");
            Assert.True(done.IsCompleted);
            Assert.True(done.ObjTodo.Properties.ContainsKey("COMPLETED"));
            done.IsCompleted = false;
            Assert.Equal(TodoStatus.NeedsAction, Report("work").ObjTodo.Status);
            Assert.False(Report("work").ObjTodo.Properties.ContainsKey("COMPLETED"));

            // On the read-only calendar, setting the flag stores nothing, so a fresh read still
            // shows the to-do open.
            Report("holidays-subscribe").IsCompleted = true;
            Assert.False(Report("holidays-subscribe").IsCompleted);
        }

        [Fact]
        public void FormSortTodoChoiceOrdersTodoSort()
        {
            var info = new CalendarInfo { Name = "Work" };
            CalendarTodo Make(string summary, int priority, TodoStatus status, DateTime? due) =>
                new CalendarTodo(info, new Todo { Summary = summary, Priority = priority, Status = status, Due = due.HasValue ? new iCalDateTime(due.Value) : null });
            // Worked order for Status, Due, Priority: the open a, b and d come before the
            // completed c. Among the open ones, a and b share a due date and come before the
            // undated d, and b with priority 1 comes before a with priority 0, which gives b a d
            // c.
            var todos = new List<CalendarTodo>
            {
                Make("d", 0, TodoStatus.NeedsAction, null),
                Make("c", 2, TodoStatus.Completed, new DateTime(2024, 5, 1)),
                Make("a", 0, TodoStatus.NeedsAction, new DateTime(2024, 6, 1)), // no priority: after b
                Make("b", 1, TodoStatus.NeedsAction, new DateTime(2024, 6, 1)),
            };
            TodoSort todoSort = TodoSort.Instance();
            try
            {
                FormSortTodo form = new FormSortTodo(todoSort);
                ComboBox[] levels = Ui.Get<ComboBox[]>(form, "cboLevels");
                levels[0].SelectedItem = SortType.Status;
                Assert.Equal("状态", levels[0].Text); // shown by its Chinese label
                levels[1].SelectedItem = SortType.Due;
                levels[2].SelectedItem = SortType.Priority;
                Ui.Click(form, "btnOk_Click");
                Assert.Equal(DialogResult.OK, form.DialogResult);
                todoSort.Sort(todos);
                Assert.Equal("badc", string.Concat(todos));

                // Cancel changes nothing.
                FormSortTodo cancelled = new FormSortTodo(todoSort);
                Ui.Get<ComboBox[]>(cancelled, "cboLevels")[0].SelectedItem = SortType.Summary;
                // Closing without OK leaves the level chosen before, Status, in place.
                cancelled.Close();
                Assert.Equal(SortType.Status, todoSort.SortStyles[0].SotType);
            }
            finally
            {
                // None on every level leaves the sort with no keys for later tests.
                foreach (TodoSort.SortStyle style in todoSort.SortStyles) style.SotType = SortType.None;
            }
        }
    }
}

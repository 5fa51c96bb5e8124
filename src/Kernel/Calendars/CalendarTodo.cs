using System;
using System.ComponentModel;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DesktopiCalendar.Core;
using DesktopiCalendar.GUI;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// A to-do together with the calendar it belongs to, as shown in the to-do list.
    /// </summary>
    public class CalendarTodo : INotifyPropertyChanged
    {
        // The check box visibility is kept as the number of System.Windows.Visibility (Hidden at first),
        // so that the class loads where WPF is missing.
        private int ckbVisibility = (int)System.Windows.Visibility.Hidden;

        public CalendarTodo(CalendarInfo info, Todo todo)
        {
            ObjCalendarInfo = info;
            ObjTodo = todo;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public CalendarInfo ObjCalendarInfo { get; private set; }

        public Todo ObjTodo { get; private set; }

        public bool IsReadOnly { get { return ObjCalendarInfo.IsReadOnly; } }

        public System.Windows.Visibility CkbVisibility
        {
            get { return (System.Windows.Visibility)ckbVisibility; }
            set
            {
                if (ckbVisibility == (int)value) return;
                ckbVisibility = (int)value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CkbVisibility"));
            }
        }

        /// <summary>
        /// Whether the to-do is completed (the list's check box). Setting it marks the to-do completed, with its
        /// completion time, or back to needs-action, saves it into its calendar and asks the views to refresh.
        /// A read-only calendar's to-do is not changed.
        /// </summary>
        public bool IsCompleted
        {
            get { return ObjTodo.Status == TodoStatus.Completed; }
            set
            {
                if (IsReadOnly || value == IsCompleted) return;
                ObjTodo.Status = value ? TodoStatus.Completed : TodoStatus.NeedsAction;
                ObjTodo.Properties.Remove(ObjTodo.Properties["COMPLETED"]);
                if (value) new Property(ObjTodo, "COMPLETED", DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'", System.Globalization.CultureInfo.InvariantCulture));
                ObjTodo.Last_Modified = new iCalDateTime(DateTime.UtcNow);
                ObjCalendarInfo.CalObject.SaveTodo(ObjTodo);
                XEventHandler.ShouldRefresh(RefreshType.Task | RefreshType.DayList);
            }
        }

        public override string ToString()
        {
            return ObjTodo.Summary == null ? "" : ObjTodo.Summary.Value;
        }
    }
}

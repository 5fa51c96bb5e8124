using System.ComponentModel;
using DDay.iCal.Components;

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

        public override string ToString()
        {
            return ObjTodo.Summary == null ? "" : ObjTodo.Summary.Value;
        }
    }
}

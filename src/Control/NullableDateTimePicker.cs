using System;
using System.Windows.Forms;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// A DateTimePicker whose Value is typed object, as FormEventEdit reads and writes it.
    /// </summary>
    public class NullableDateTimePicker : DateTimePicker
    {
        public new object Value
        {
            get { return base.Value; }
            set { base.Value = (DateTime)value; }
        }
    }
}

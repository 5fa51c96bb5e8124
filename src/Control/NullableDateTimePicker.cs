using System;
using System.Windows.Forms;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// A DateTimePicker whose Value is typed object, as FormEventEdit reads and writes it; a null value leaves the picker as it is.
    /// </summary>
    public class NullableDateTimePicker : DateTimePicker
    {
        public new object Value
        {
            get { return base.Value; }
            set
            {
                if (value != null)
                {
                    base.Value = (DateTime)value;
                }
            }
        }
    }
}

/*
 * Extends the font editor with a UseShort flag. Changing the flag sends the same style-based
 * refresh as the inherited font and color setters.
 */
using static DesktopiCalendar.Kernel.CalendarForm;

namespace DesktopiCalendar.GUI
{
    class CustomFont2 : CustomFont
    {
        private bool useShort;

        public CustomFont2(FormSkinEdit objForm, WeekDay objWeekDay, string style,bool isShort)
            : base(objForm,objWeekDay, style)
        {
            this.useShort = isShort;
        }

        [System.ComponentModel.Category("Properties")]
        public bool UseShort
        {
            get { return useShort; }
            set
            {
                useShort = value;
                Changed();
            }
        }
    }
}

/*
 * Copies a skin Month's font, color and offset into editable values, and asks the skin editor form
 * to redraw the Month part whenever one of them changes. Each setter stores the value and calls
 * Changed. Changed sends the Month property type to either the calendar refresh or the single-row
 * refresh, chosen by style. GetProperties lists only the font and the color.
 */
using DesktopiCalendar.Kernel;
using static DesktopiCalendar.Kernel.CalendarForm;
using System.Drawing;

namespace DesktopiCalendar.GUI
{

    class CustomerMonth : CustomerParent
    {
        private Font month_font;
        private Color month_fontColor;
        private Point month_location;

        /// <summary>
        /// style must be "calendar" or "singleRow" for edits to trigger a redraw.
        /// </summary>
        public CustomerMonth(FormSkinEdit objForm,Month objMonth,string style)
        {
            this.objForm = objForm;
            this.style = style;
            // The stored size becomes a float and the style number is cast to FontStyle. The color
            // string is parsed by ImageProcessing.TransformStringToColor.
            month_font = new Font(objMonth.Font.FontName, (float)objMonth.Font.Size, (FontStyle)objMonth.Font.Style);
            month_fontColor = ImageProcessing.TransformStringToColor(objMonth.Font.Color);
            month_location = new Point(objMonth.Offset.X, objMonth.Offset.Y);
        }
        [System.ComponentModel.Category("Properties")]
        public Font Font
        {
            get { return month_font; }
            set
            {
                month_font = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public Color Color
        {
            get{return month_fontColor;}
            set
            {
                month_fontColor = value;
                Changed();
            }
        }
        /// <summary>
        /// Location is left out of GetProperties, so it changes only when code assigns a new Point.
        /// </summary>
        public Point Location
        {
            get{return month_location;}
            set
            {
                month_location = value;
                Changed();
            }
        }

        public MyProperties GetProperties()
        {
            MyProperties properties = new MyProperties();
            MyProperty property = new MyProperty(Font, (value) => { Font = (Font)value; })
            { Category = "属性", Name = "字体" };
            properties.Add(property);
            property = new MyProperty(Color, (value) => { Color = (Color)value; })
            { Category = "属性", Name = "颜色" };
            properties.Add(property);
            return properties;
        }
        /// <summary>
        /// Only the exact strings calendar and singleRow reach the form; any other style sends
        /// nothing.
        /// </summary>
        private void Changed()
        {
            if (this.style == "calendar")
            {
                objForm.CalendarAttrChanged(FormSkinEdit.CalendarPropertyType.Month);
            }
            else if (this.style == "singleRow")
            {
                objForm.SingleRowCalendarAttrChanged(FormSkinEdit.SingleRowPropertyType.Month);
            }
        }
    }
}

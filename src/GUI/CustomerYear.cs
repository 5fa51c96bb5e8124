/*
 * Copies a skin Year's font, color and offset into editable values for the skin editor. Every
 * setter stores the value and calls Changed, which sends the Year property type to the calendar
 * refresh or the single-row refresh according to style. GetProperties lists only the font and the
 * color; Location is changed from code.
 */
using DesktopiCalendar.Kernel;
using static DesktopiCalendar.Kernel.CalendarForm;
using System.Drawing;

namespace DesktopiCalendar.GUI
{
    class CustomerYear : CustomerParent
    {
        private Font year_font;
        private Color year_fontColor;
        private Point year_location;

        /// <summary>
        /// style decides which preview refresh each edit sends.
        /// </summary>
        public CustomerYear(FormSkinEdit objForm,Year objYear,string style)
        {
            this.objForm = objForm;
            this.style = style;
            // The size becomes a float and the style number is cast to FontStyle. The color string
            // is parsed by ImageProcessing.TransformStringToColor.
            year_font = new Font(objYear.Font.FontName, (float)objYear.Font.Size, (FontStyle)objYear.Font.Style);
            year_fontColor = ImageProcessing.TransformStringToColor(objYear.Font.Color);
            year_location = new Point(objYear.Offset.X, objYear.Offset.Y);
        }
        [System.ComponentModel.Category("Properties")]
        public Font Font
        {
            get { return year_font; }
            set
            {
                year_font = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public Color Color
        {
            get{return year_fontColor;}
            set
            {
                year_fontColor = value;
                Changed();
            }
        }
        public Point Location
        {
            get{return year_location;}
            set
            {
                year_location = value;
                Changed();
            }
        }
        /// <summary>
        /// Each entry holds the current value and a setter that goes through the property, so a
        /// property-list edit also calls Changed.
        /// </summary>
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
        /// Styles other than exactly calendar or singleRow cause no refresh.
        /// </summary>
        private void Changed()
        {
            if (this.style == "calendar")
            {
                objForm.CalendarAttrChanged(FormSkinEdit.CalendarPropertyType.Year);
            }

            else if (this.style == "singleRow")
            {
                objForm.SingleRowCalendarAttrChanged(FormSkinEdit.SingleRowPropertyType.Year);
            }
        }
    }
}

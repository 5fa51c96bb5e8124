/*
 * Turns a skin Day definition into editable values for the skin editor: font, color, shadow,
 * horizontal and vertical spacing, offset, and the colors for event and weekend days. Each setter
 * stores its value and calls Changed. Depending on the style string, Changed asks the form to
 * refresh the day layer of either the month calendar or the single-row calendar. GetProperties
 * exposes only the font, the shadow and the three colors; spacing and location can be changed only
 * through the properties themselves.
 */
using DesktopiCalendar.Kernel;
using static DesktopiCalendar.Kernel.CalendarForm;
using System.Drawing;

namespace DesktopiCalendar.GUI
{
    class CustomerDay : CustomerParent
    {
        private Font day_font;
        private Color day_fontColor;
        private bool day_fontShadow;
        private int day_fontSpace;
        private int day_VerticalSpace;
        private Point day_location;
        private Color day_eventFontColor;
        private Color day_weekendFontColor;

        /// <summary>
        /// style must be "calendar" or "singleRow" for edits to reach the form. The source Day is
        /// only read here and is never written back by this class.
        /// </summary>
        public CustomerDay(FormSkinEdit objForm ,Day objDay,string style)
        {
            this.objForm = objForm;
            this.style = style;
            // The font size is turned into float and the style number cast to FontStyle. The three
            // color strings go through ImageProcessing.TransformStringToColor.
            day_font = new Font(objDay.Font.FontName, (float)objDay.Font.Size, (FontStyle)objDay.Font.Style);
            day_fontColor = ImageProcessing.TransformStringToColor(objDay.Font.Color);
            day_fontShadow = objDay.Font.Shadow;
            // Dayspace feeds the Space property, and DayVerticalSpace feeds VerticalSpace.
            day_fontSpace = objDay.Dayspace;
            day_VerticalSpace = objDay.DayVerticalSpace;
            day_location = new Point(objDay.Offset.X, objDay.Offset.Y);
            day_eventFontColor = ImageProcessing.TransformStringToColor(objDay.EventColor);
            day_weekendFontColor = ImageProcessing.TransformStringToColor(objDay.WeekendColor);
        }
        [System.ComponentModel.Category("Properties")]
        public Font Font
        {
            get { return day_font; }
            set 
            {
                day_font = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public int VerticalSpace
        {
            get { return day_VerticalSpace; }
            set
            {
                day_VerticalSpace = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public Color Color
        {
            get{return day_fontColor;}
            set{
                day_fontColor = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public bool Shadow
        {
            get{return day_fontShadow;}
            set
            {
                day_fontShadow = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public int Space
        {
            get{return day_fontSpace;}
            set
            {
                day_fontSpace = value;
                Changed();
            }
        }
        /// <summary>
        /// Location has no Category attribute and is not in GetProperties, so it is set from code.
        /// Offset X and Y are its starting value.
        /// </summary>
        public Point Location
        {
            get{return day_location;}
            set
            {
                day_location = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public Color EventDayColor
        {
            get{return day_eventFontColor;}
            set
            {
                day_eventFontColor = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public Color WeekendDayColor
        {
            get{return day_weekendFontColor;}
            set
            {
                day_weekendFontColor = value;
                Changed();
            }
        }

        /// <summary>
        /// Entries appear as font, shadow, day color, weekend color, then event color, which
        /// differs from the field order.
        /// </summary>
        public MyProperties GetProperties()
        {
            MyProperties properties = new MyProperties();
            // The setter lambdas call the properties, not the fields, so every property-list edit
            // also triggers Changed.
            MyProperty property = new MyProperty(Font, (value) => { Font = (Font)value; })
            { Category = "属性", Name = "字体" };
            properties.Add(property);

            property = new MyProperty(Shadow, (value) => { Shadow = (bool)value; })
            { Category = "属性", Name = "字体阴影" };
            properties.Add(property);



            property = new MyProperty(Color, (value) => { Color = (Color)value; })
            { Category = "属性", Name = "日期颜色" };
            properties.Add(property);

            property = new MyProperty(WeekendDayColor, (value) => { WeekendDayColor = (Color)value; })
            { Category = "属性", Name = "周末日期颜色" };
            properties.Add(property);

            property = new MyProperty(EventDayColor, (value) => { EventDayColor = (Color)value; })
            { Category = "属性", Name = "事件日期颜色" };
            properties.Add(property);
            return properties;
        }

        /// <summary>
        /// Style is compared exactly; any other value, such as a different letter case or null,
        /// makes edits send no refresh.
        /// </summary>
        private void Changed()
        {
            if (this.style == "calendar")
            {
                // Passes the Day property type so the form knows which calendar part to update.
                objForm.CalendarAttrChanged(FormSkinEdit.CalendarPropertyType.Day);
            }
            else if (this.style == "singleRow")
            {
                objForm.SingleRowCalendarAttrChanged(FormSkinEdit.SingleRowPropertyType.Day);
            }
        }


    }
}

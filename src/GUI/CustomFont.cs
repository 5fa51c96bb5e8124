/*
 * Holds an editable font and text color taken from a skin's weekday or font settings, and tells
 * the skin editor form to redraw when either one changes. Both constructors turn the stored font
 * name, size, style number and color string into a System.Drawing Font and Color, and GetCFont
 * turns them back into a CFont for saving. Each setter stores the value, then calls Changed, which
 * picks the form's refresh method from the style string given at construction. GetProperties hands
 * the two values to a property list whose setters go back through the same properties.
 */
using DesktopiCalendar.Kernel;
using static DesktopiCalendar.Kernel.CalendarForm;
using System.Drawing;

namespace DesktopiCalendar.GUI
{
    class CustomFont : CustomerParent
    {
        private Font font;
        private Color fontColor;

        /// <summary>
        /// The size is converted to float and the style number is cast straight to FontStyle flags;
        /// the color string is parsed by ImageProcessing.TransformStringToColor.
        /// </summary>
        public CustomFont(FormSkinEdit objForm,WeekDay objWeekDay,string style)
        {
            this.objForm = objForm;
            this.style = style;
            font = new Font(objWeekDay.Font.FontName, (float)objWeekDay.Font.Size, (FontStyle)objWeekDay.Font.Style);
            fontColor = ImageProcessing.TransformStringToColor(objWeekDay.Font.Color);
        }
        public CustomFont(FormSkinEdit objForm,CFont parafont,string style)
        {
            this.objForm = objForm;
            this.style = style;
            this.font = new Font(parafont.FontName, (float)parafont.Size, (FontStyle)parafont.Style);
            this.fontColor = ImageProcessing.TransformStringToColor(parafont.Color);
        }
        [System.ComponentModel.Category("Properties")]
        public Font Font
        {
            get{return font;}
            set
            {
                font = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public Color Color
        {
            get{return fontColor;}
            set
            {
                fontColor = value;
                Changed();
            }
        }

        /// <summary>
        /// Rebuilds a CFont from the edited values. Size is cast to int, so a fractional size such
        /// as 10.5 is saved as 10, and Shadow is always written as false.
        /// </summary>
        public static CFont GetCFont(CustomFont paraFont)
        {
            CFont fontTemp = new CFont() { FontName = paraFont.Font.Name, Style = (int)paraFont.Font.Style, Size = (int)paraFont.Font.Size };
            // The color is stored as a dollar sign followed by the alpha, red, green and blue
            // channels, as ImageProcessing.WriteHexString formats them.
            fontTemp.Color = "$" + ImageProcessing.WriteHexString(paraFont.Color.A, paraFont.Color.R, paraFont.Color.G, paraFont.Color.B);
            fontTemp.Shadow = false;
            return fontTemp;
        }

        public MyProperties GetProperties()
        {
            MyProperties properties = new MyProperties();
            // Each entry carries the current value and a setter that casts the edited object back
            // and assigns it through the property, so Changed still runs after a list edit.
            MyProperty property = new MyProperty(Font, (value) => { Font = (Font)value; })
            { Category = "属性", Name = "字体" };
            properties.Add(property);
            property = new MyProperty(Color, (value) => { Color = (Color)value; })
            { Category = "属性", Name = "颜色" };
            properties.Add(property);
            return properties;
        }

        protected void Changed()
        {
            // A style with no matching case, including null, falls to default and sends no
            // refresh.
            switch (this.style)
            { 
                case "singleRow":
                    objForm.SingleRowCalendarAttrChanged(FormSkinEdit.SingleRowPropertyType.DayOfTheWeek);
                    break;
                case "calendar":
                    objForm.CalendarAttrChanged(FormSkinEdit.CalendarPropertyType.DayOfTheWeek);
                    break;
                case "eventText":
                    objForm.EventAttrChanged(FormSkinEdit.EventPropertyType.Text);
                    break;
                case "eventTextDate":
                    objForm.EventAttrChanged(FormSkinEdit.EventPropertyType.TextDate);
                    break;
                case "todoText":
                    objForm.TodoAttrChanged(FormSkinEdit.TodoPropertyType.Text);
                    break;
                case "todoTextDate":
                    objForm.TodoAttrChanged(FormSkinEdit.TodoPropertyType.TextDate);
                    break;
                case "cityName":
                    objForm.WeatherAttrChanged(FormSkinEdit.WeatherPropertyType.CityName);
                    break;
                case "temperature":
                    objForm.WeatherAttrChanged(FormSkinEdit.WeatherPropertyType.Temperature);
                    break;
                case "todayTemperature":
                    objForm.WeatherAttrChanged(FormSkinEdit.WeatherPropertyType.TodayTemperature);
                    break;
                // The weekday style refreshes the weather section's weekday name, not the
                // calendar's weekday row.
                case "weekday":
                    objForm.WeatherAttrChanged(FormSkinEdit.WeatherPropertyType.WeekdayName);
                    break;
                default:
                    break;
            }
        }



    }
}

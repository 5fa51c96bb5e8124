/*
 * Copies a skin WeekNumber's font, color, offset and visibility into editable values for the skin
 * editor. Each setter stores the value and calls Changed, which has no body, so the form is never
 * told to redraw from here; the values stay readable through the properties. GetProperties lists
 * the font, the visibility and the color, in that order, and leaves Location out.
 */
using DesktopiCalendar.Kernel;
using static DesktopiCalendar.Kernel.CalendarForm;
using System.Drawing;

namespace DesktopiCalendar.GUI
{

    class CustomerWeekNum : CustomerParent
    {
        private Font weekNum_font;
        private Color weekNum_fontColor;
        private Point weekNum_location;
        private bool weekNum_visible;

        /// <summary>
        /// style is stored, but Changed in this class does not read it.
        /// </summary>
        public CustomerWeekNum(FormSkinEdit objForm,WeekNumber objWeekNumber,string style)
        {
            this.objForm = objForm;
            this.style = style;
            // The font size is turned into float and the style number cast to FontStyle. The color
            // string is parsed by ImageProcessing.TransformStringToColor.
            weekNum_font = new Font(objWeekNumber.Font.FontName, (float)objWeekNumber.Font.Size, (FontStyle)objWeekNumber.Font.Style);
            weekNum_fontColor = ImageProcessing.TransformStringToColor(objWeekNumber.Font.Color);
            weekNum_location = new Point(objWeekNumber.Offset.X, objWeekNumber.Offset.Y);
            weekNum_visible = objWeekNumber.Visible;
        }
        [System.ComponentModel.Category("Properties")]
        public Font Font
        {
            get { return weekNum_font; }
            set
            {
                weekNum_font = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public Color Color
        {
            get{return weekNum_fontColor;}
            set{
                weekNum_fontColor = value;
                Changed();
            }
        }
        /// <summary>
        /// Point is a struct, so a caller must assign a new Point to store a move. No Category
        /// attribute is set on this property.
        /// </summary>
        public Point Location
        {
            get{return weekNum_location;}
            set
            {
                weekNum_location = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public bool Visible
        {
            get{return weekNum_visible;}
            set
            {
                weekNum_visible = value;
                Changed();
            }
        }

        public MyProperties GetProperties()
        {
            MyProperties properties = new MyProperties();
            MyProperty property = new MyProperty(Font, (value) => { Font = (Font)value; })
            { Category = "属性", Name = "字体" };
            properties.Add(property);
            // The Visible setter casts the edited object to bool; a value of another type throws
            // InvalidCastException.
            property = new MyProperty(Visible, (value) => { Visible = (bool)value; })
            { Category = "属性", Name = "显示" };
            properties.Add(property);
            property = new MyProperty(Color, (value) => { Color = (Color)value; })
            { Category = "属性", Name = "颜色" };
            properties.Add(property);
            return properties;
        }
        private void Changed()
        {

        }
    }
}

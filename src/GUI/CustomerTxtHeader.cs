using DesktopiCalendar.Kernel;
using System.Drawing;

namespace DesktopiCalendar.GUI
{
    class CustomerTxtHeader : CustomerParent
    {
        private string txt_text;
        private Font txt_font;
        private Color txt_fontColor;
        private Point txt_location;

        /// <summary>
        /// Style comes before the Header in the parameters. The font size is turned into float and
        /// the style number is cast to FontStyle.
        /// </summary>
        public CustomerTxtHeader(FormSkinEdit objForm, string style, Header header)
        {
            this.objForm = objForm;
            this.style = style; 
            txt_text = header.Text;
            txt_font = new Font(header.Font.FontName, (float)header.Font.Size, (FontStyle)header.Font.Style);
            txt_fontColor = ImageProcessing.TransformStringToColor(header.Font.Color);
            this.txt_location = new Point(header.Offset.X, header.Offset.Y); ;
        }
        [System.ComponentModel.Category("Properties")]
        public string Text
        {
            get{return txt_text;}
            set
            {
                txt_text = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public Font Font
        {
            get { return txt_font; }
            set
            {
                txt_font = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public Color Color
        {
            get{return txt_fontColor;}
            set{
                txt_fontColor = value;
                Changed();
            }
        }
        /// <summary>
        /// Location is not in GetProperties. It is set from code with a whole new Point, because
        /// Point is a struct.
        /// </summary>
        public Point Location
        {
            get{return txt_location;}
            set
            {
                txt_location = value;
                Changed();
            }
        }

        public MyProperties GetProperties()
        {
            MyProperties properties = new MyProperties();
            MyProperty property = new MyProperty(Text, (value) => { Text = (string)value; })
             { Category = "属性", Name = "文本" };
            properties.Add(property);
            property = new MyProperty(Font, (value) => { Font = (Font)value; })
            { Category = "属性", Name = "字体" };
            properties.Add(property);
            property = new MyProperty(Color, (value) => { Color = (Color)value; })
            { Category = "属性", Name = "颜色" };
            properties.Add(property);

            return properties;
        }

        private void Changed()
        {
            if (this.style == "event")
            {
                objForm.EventAttrChanged(FormSkinEdit.EventPropertyType.Header);
            }
            else
            {
                objForm.TodoAttrChanged(FormSkinEdit.TodoPropertyType.Header);
            }
        }
    }
}

using DesktopiCalendar.Kernel;
using System.Drawing;

namespace DesktopiCalendar.GUI
{
    class CustomerPicHeader : CustomerParent
    {
        private string pic_filename;
        private Point pic_location;

        /// <summary>
        /// The parameter order differs from most wrappers here: style comes before the Header.
        /// </summary>
        public CustomerPicHeader(FormSkinEdit objForm, string style, Header header)
        {
            this.objForm = objForm;
            this.style = style;
            pic_filename = header.Bitmap;
            pic_location = new Point(header.Offset.X, header.Offset.Y);
        }
        [System.ComponentModel.Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category("Properties")]
        public string Picture
        {
            get{ return pic_filename; }
            set
            {
                pic_filename = value;
                Changed();
            }
        }
        public Point Location
        {
            get{return pic_location;}
            set
            {
                pic_location = value;
                Changed();
            }
        }

        public MyProperties GetProperties()
        {
            MyProperties properties = new MyProperties();
            MyProperty property = new MyProperty(Picture, (value) => { Picture = (string)value; })
            { Category = "属性", Name = "图片" };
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

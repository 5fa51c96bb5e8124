/*
 * Copies a skin Background's bitmap name, offset, margins, size, text width and bottom padding
 * into editable properties for the skin editor. Each setter stores the new value and calls
 * Changed. Changed asks the form to redraw the single-row calendar's background only when the
 * style is singleRow; with any other style the change is only kept here. GetProperties hands the
 * picture, size, margin and padding values to a property list whose setters go back through these
 * properties, so the same refresh rule applies.
 */
using DesktopiCalendar.Kernel;
using System.Drawing;

namespace DesktopiCalendar.GUI
{
    class CustomerBackgrd : CustomerParent
    {
        
        private string backgrd_picName;
        private Point backgrd_location;
        private int backgrd_marginLeft;
        private int backgrd_marginTop;
        private int backgrd_marginBottom;
        private int backgrd_marginRight;
        private int backgrd_width;
        private int backgrd_height;
        private int backgrd_textWidth;
        private int bottomPadding;
        /// <summary>
        /// The Background is only read. Offset X and Y are copied into a new Point, and nothing
        /// here writes edits back to objBackground.
        /// </summary>
        public CustomerBackgrd(FormSkinEdit objForm,Background objBackground,string style)
        {
            this.objForm = objForm;
            this.style = style;
            backgrd_picName = objBackground.Bitmap;
            backgrd_location = new Point(objBackground.Offset.X, objBackground.Offset.Y);
            backgrd_marginLeft = objBackground.MarginLeft;
            backgrd_marginTop = objBackground.MarginTop;
            backgrd_marginRight = objBackground.MarginRight;
            backgrd_marginBottom = objBackground.MarginBottom;
            backgrd_location = new Point(objBackground.Offset.X, objBackground.Offset.Y);
            backgrd_width = objBackground.Width;
            backgrd_height = objBackground.Height;
            backgrd_textWidth = objBackground.TextMaxWidth;
            bottomPadding = objBackground.BottomPadding;
        }
        /// <summary>
        /// The editor attribute makes a property grid open an image file dialog for this string,
        /// and the chosen file name becomes the stored value.
        /// </summary>
        [System.ComponentModel.Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category("Properties")]
        public string BackgroundPicture
        {
            get{return backgrd_picName;}
            set
            {
                backgrd_picName = value;
                Changed();
            }
        }
        /// <summary>
        /// Point is a struct, so a caller cannot set X alone on the returned copy. Assigning a
        /// whole new Point is what stores it and calls Changed.
        /// </summary>
        public Point Location
        {
            get{return backgrd_location;}
            set
            {
                backgrd_location = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public int LeftMargin
        {
            get{return backgrd_marginLeft;}
            set
            {
                backgrd_marginLeft = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public int TopMargin
        {
            get{return backgrd_marginTop;}
            set
            {
                backgrd_marginTop = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public int RightMargin
        {
            get{return backgrd_marginRight;}
            set
            {
                backgrd_marginRight = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public int BottomMargin
        {
            get{return backgrd_marginBottom;}
            set
            {
                backgrd_marginBottom = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public int Width
        {
            get{return backgrd_width;}
            set
            {
                backgrd_width = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public int Height
        {
            get{return backgrd_height;}
            set
            {
                backgrd_height = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public int TextMaxWidth
        {
            get{return backgrd_textWidth;}
            set
            {
                backgrd_textWidth = value;
                Changed();
            }
        }
        /// <summary>
        /// BottomPadding comes from Background.BottomPadding and, like the margins, is a plain int
        /// with no range check here.
        /// </summary>
        [System.ComponentModel.Category("Properties")]
        public int BottomPadding
        {
            get{return bottomPadding;}
            set{
                bottomPadding = value;
                Changed();
            }
        }

        /// <summary>
        /// Builds the entries in display order: picture, width, height, the four margins, then
        /// bottom padding. Location and TextMaxWidth are left out of the list.
        /// </summary>
        public MyProperties GetProperties()
        {
            MyProperties properties = new MyProperties();
            // Each setter lambda casts the edited object back to the property's type; an object of
            // another type makes the cast throw InvalidCastException.
            MyProperty property = new MyProperty(BackgroundPicture, (value) => { BackgroundPicture = (string)value; })
            { Category = "属性", Name = "图片" };
            properties.Add(property);
            property = new MyProperty(Width, (value) => { Width = (int)value; })
            { Category = "属性", Name = "宽度" };
            properties.Add(property);
            property = new MyProperty(Height, (value) => { Height = (int)value; })
            { Category = "属性", Name = "高度" };
            properties.Add(property);

            property = new MyProperty(LeftMargin, (value) => { LeftMargin = (int)value; })
            { Category = "属性", Name = "左边距" };
            properties.Add(property);
            property = new MyProperty(TopMargin, (value) => { TopMargin = (int)value; })
            { Category = "属性", Name = "上边距" };
            properties.Add(property);
            property = new MyProperty(RightMargin, (value) => { RightMargin = (int)value; })
            { Category = "属性", Name = "右边距" };
            properties.Add(property);
            property = new MyProperty(BottomMargin, (value) => { BottomMargin = (int)value; })
            { Category = "属性", Name = "下边距" };
            properties.Add(property);


            property = new MyProperty(BottomPadding, (value) => { BottomPadding = (int)value; })
            { Category = "属性", Name = "下填充" };
            properties.Add(property);

            return properties;
        }
        /// <summary>
        /// Only the single-row calendar gets a background refresh here. Every other style, calendar
        /// included, leaves the form untouched.
        /// </summary>
        private void Changed()
        {
            switch (this.style)
            {
                case "singleRow":
                    objForm.SingleRowCalendarAttrChanged(FormSkinEdit.SingleRowPropertyType.Background);
                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Base editor wrapper for a skin button. It copies the button's image name, width and height, and
 * lets a property list change them. Each setter stores the value, then calls the virtual Changed.
 * Changed has no body here, and the four button subclasses override it with empty bodies too, so
 * edits stay in this object.
 */
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    class CustomerBtn:CustomerParent
    {
        private string button_picName;
        private double button_width;
        private double button_height;

        /// <summary>
        /// Sets objForm but not style; the subclass constructors assign style after this one runs.
        /// </summary>
        public CustomerBtn(FormSkinEdit objForm,NpButton objBtn)
        {
            this.objForm = objForm;
            this.button_picName = objBtn.Img;
            this.button_width = objBtn.Width;
            this.button_height = objBtn.Height;
        }
        [System.ComponentModel.Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category("Properties")]
        public string Picture
        {
            get{return button_picName;}
            set
            {
                button_picName = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public double Width
        {
            get{return button_width;}
            set
            {
                button_width = value;
                Changed();
            }
        }
        [System.ComponentModel.Category("Properties")]
        public double Height
        {
            get{return button_height;}
            set{ 
                button_height = value;
                Changed();
            }
        }

        /// <summary>
        /// Builds entries for width, height and picture, in that order. The width and height
        /// setters cast the edited object to double.
        /// </summary>
        public MyProperties GetProperties()
        {
            MyProperties properties = new MyProperties();
            MyProperty property = new MyProperty(Width, (value) => { Width = (double)value; })
             { Category = "属性", Name = "宽度" };
            properties.Add(property);
            property = new MyProperty(Height, (value) => { Height = (double)value; })
            { Category = "属性", Name = "高度" };
            properties.Add(property);
             property = new MyProperty(Picture, (value) => {  })
                { Category = "属性", Name = "图片" };
            properties.Add(property);

            return properties;
        }
        /// <summary>
        /// Virtual, so a subclass can supply its own refresh when a button value changes.
        /// </summary>
        protected virtual void Changed()
        {
        }
    }
}

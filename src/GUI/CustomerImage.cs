/*
 * Wraps a single image file name, passed in as todayImage, so the skin editor can change it
 * through a property list or a file dialog. Setting Picture stores the name and calls Changed,
 * whose body is empty, so the form is not told to redraw.
 */
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    class CustomerImage : CustomerParent
    {
        private string image_picName;

        /// <summary>
        /// style is stored, but Changed here does not read it.
        /// </summary>
        public CustomerImage(FormSkinEdit objForm,string todayImage,string style)
        {
            this.objForm = objForm;
            this.style = style;
            this.image_picName = todayImage;
        }
        [System.ComponentModel.Editor(typeof(ImgCustomFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category("Properties")]
        public string Picture
        {
            get { return image_picName; }
            set
            {
                image_picName = value;
                Changed();
            }
        }

        /// <summary>
        /// Returns a one-entry list whose setter casts the edited object to string and assigns
        /// Picture.
        /// </summary>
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

        }
    }
}

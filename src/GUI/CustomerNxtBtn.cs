/*
 * CustomerNxtBtn stores its style and overrides Changed with nothing, so edits to the image or
 * size send no refresh.
 */
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    class CustomerNxtBtn : CustomerBtn
    {
        public CustomerNxtBtn(FormSkinEdit objForm, NpButton objNxtBtn,string style)
            : base(objForm, objNxtBtn)
        {
            this.style = style;
        }


        protected override void Changed()
        {

        }
    }
}

/*
 * CustomerPreBtn keeps the base button values plus a style, and its empty Changed override means
 * edits trigger no redraw.
 */
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    class CustomerPreBtn : CustomerBtn
    {
        public CustomerPreBtn(FormSkinEdit objForm, NpButton objPreBtn,string style)
            : base(objForm, objPreBtn)
        {
            this.style = style;
        }


        protected override void Changed()
        {

        }
    }
}

/*
 * Exit button editor that records its style and overrides Changed with an empty body, so edits
 * trigger no redraw.
 */
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    class CustomerExitBtn:CustomerBtn
    {

        public CustomerExitBtn(FormSkinEdit objForm,NpButton objExitBtn,string style)
            : base(objForm, objExitBtn)
        {
            this.style = style;
        }

        protected override void Changed()
        {
        }
    }
}

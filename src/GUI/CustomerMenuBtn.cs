/*
 * Menu button editor: the base button wrapper plus a stored style and an empty Changed override,
 * so edits send no redraw.
 */
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    class CustomerMenuBtn:CustomerBtn
    {
        public CustomerMenuBtn(FormSkinEdit objForm, NpButton objMenuBtn,string style)
            : base(objForm, objMenuBtn)
        {
            this.style = style;
        }

        protected override void Changed()
        {
        }
    }
}

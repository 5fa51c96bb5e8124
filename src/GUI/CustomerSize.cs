/*
 * Holds an icon Size for editing. Setting IconSize stores it and calls Changed, which does
 * nothing, so no refresh is sent.
 */
using System.Drawing;

namespace DesktopiCalendar.GUI
{
    class CustomerSize : CustomerParent
    {
        private Size todaySize;

        public CustomerSize(FormSkinEdit objForm,Size value)
        {
            this.objForm = objForm;
            this.todaySize = value;
        }
        [System.ComponentModel.Category("Properties")]
        public Size IconSize
        {
            get { return todaySize; }
            // Size is a struct, so only assigning a whole new Size reaches this setter.
            set
            {
                todaySize = value;
                Changed();
            }
        }

        private void Changed()
        {

        }
    }
}

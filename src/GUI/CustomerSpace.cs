/*
 * Holds one integer spacing value for the skin editor. The setter stores it and calls an empty
 * Changed, so no redraw follows.
 */
namespace DesktopiCalendar.GUI
{
    class CustomerSpace : CustomerParent
    {
        private int spaceValue;

        public CustomerSpace(FormSkinEdit objForm,int value)
        {
            this.objForm = objForm;
            this.spaceValue = value;
        }

        [System.ComponentModel.Category("Properties")]
        public int Value
        {
            get { return spaceValue; }
            set
            {
                spaceValue = value;
                Changed();
            }
        }

        private void Changed()
        {

        }
    }
}

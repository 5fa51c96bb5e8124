/*
 * Base for the editor wrappers: holds the owning form and the style string.
 */
namespace DesktopiCalendar.GUI
{
    class CustomerParent
    {
        protected FormSkinEdit objForm;
        protected string style;
    }
}

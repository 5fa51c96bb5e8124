using System.Windows.Forms;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// The recurrence page shown when the event does not repeat.
    /// </summary>
    public class PageNone : UserControl
    {
        public PageNone()
        {
            Controls.Add(new Label { Text = "不重复", AutoSize = true, Location = new System.Drawing.Point(10, 10) });
        }
    }
}

using System;
using System.Windows.Forms;
using DDay.iCal.DataTypes;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Raised by the recurrence pages when the user edits the rule.
    /// </summary>
    public delegate void RecurrenceChanged(object sender, EventArgs e);

    /// <summary>
    /// What the recurrence pages share: the changed event and small layout helpers.
    /// </summary>
    public class RecurrencePage : UserControl
    {
        public event RecurrenceChanged changed;

        protected void OnChanged(object sender, EventArgs e)
        {
            if (changed != null)
            {
                changed(this, e);
            }
        }

        /// <summary>
        /// Only the BY* lists a page writes are kept; SaveRecurrence sets Frequency, Wkst and Until itself.
        /// </summary>
        protected static void ClearBy(RecurrencePattern rp)
        {
            rp.ByDay.Clear();
            rp.ByMonthDay.Clear();
            rp.ByMonth.Clear();
            rp.BySetPos.Clear();
        }

        protected T Add<T>(T c, int x, int y, int width = 0) where T : System.Windows.Forms.Control
        {
            c.Location = new System.Drawing.Point(x, y);
            if (width > 0) c.Width = width;
            if (c is Label || c is RadioButton || c is CheckBox) c.AutoSize = true;
            Controls.Add(c);
            c.BringToFront(); // an auto-sized radio button must not cover the box placed after it
            if (c is NumericUpDown n) n.ValueChanged += OnChanged;
            if (c is RadioButton r) r.CheckedChanged += OnChanged;
            if (c is CheckBox b) b.CheckedChanged += OnChanged;
            if (c is ComboBox cbo) cbo.SelectedIndexChanged += OnChanged;
            return c;
        }

        protected static NumericUpDown Number(int min, int max)
        {
            return new NumericUpDown { Minimum = min, Maximum = max, Value = min };
        }

        protected static ComboBox Combo(params string[] items)
        {
            ComboBox c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            c.Items.AddRange(items);
            c.SelectedIndex = 0;
            return c;
        }

        protected static readonly string[] WeekNames = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
    }
}

using System;
using System.Collections.Generic;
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
        List<RadioButton> radios = new List<RadioButton>();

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

        /// <summary>
        /// Adds one line of controls below the earlier lines; user edits of them raise changed.
        /// </summary>
        protected void Row(params System.Windows.Forms.Control[] controls)
        {
            FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Dock = DockStyle.Top, Padding = new Padding(4) };
            foreach (System.Windows.Forms.Control c in controls)
            {
                c.Anchor = AnchorStyles.Left;
                if (c is Label || c is RadioButton || c is CheckBox) c.AutoSize = true;
                if (c is NumericUpDown n) { n.Width = 60; n.ValueChanged += OnChanged; }
                if (c is RadioButton r)
                {
                    // The radio buttons sit in different lines, so they are made exclusive here.
                    radios.Add(r);
                    r.CheckedChanged += (s, e) => { if (r.Checked) radios.ForEach(o => o.Checked = o == r); };
                    r.CheckedChanged += OnChanged;
                }
                if (c is CheckBox b) b.CheckedChanged += OnChanged;
                if (c is ComboBox cbo) cbo.SelectedIndexChanged += OnChanged;
                row.Controls.Add(c);
            }
            Controls.Add(row);
            row.BringToFront(); // docked last, so below the earlier lines
        }

        protected static NumericUpDown Number(int min, int max)
        {
            return new NumericUpDown { Minimum = min, Maximum = max, Value = min };
        }

        protected static ComboBox Combo(params string[] items)
        {
            ComboBox c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
            c.Items.AddRange(items);
            c.SelectedIndex = 0;
            return c;
        }

        protected static readonly string[] WeekNames = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
    }
}

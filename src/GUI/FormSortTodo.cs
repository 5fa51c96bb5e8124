using System;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Chooses the three levels by which the to-do list is sorted; OK writes them into the TodoSort.
    /// </summary>
    public class FormSortTodo : Form
    {
        TodoSort todoSort;
        ComboBox[] cboLevels = new ComboBox[3];

        public FormSortTodo(TodoSort todoSort)
        {
            this.todoSort = todoSort;
            Text = "排序";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(280, 160);
            string[] labels = { "首先按", "然后按", "最后按" };
            for (int i = 0; i < 3; i++)
            {
                Controls.Add(new Label { Text = labels[i], AutoSize = true, Location = new Point(15, 18 + i * 34) });
                ComboBox cbo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 15 + i * 34), Width = 170, FormattingEnabled = true };
                cbo.Format += (s, e) => e.Value = Languages.FmtResString("SortType" + e.ListItem);
                foreach (SortType t in Enum.GetValues(typeof(SortType)))
                {
                    cbo.Items.Add(t);
                }
                cbo.SelectedItem = todoSort.SortStyles[i].SotType;
                cboLevels[i] = cbo;
                Controls.Add(cbo);
            }
            Button btnOk = new Button { Text = "确定", Location = new Point(100, 120) };
            btnOk.Click += btnOk_Click;
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(185, 120) };
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < 3; i++)
            {
                todoSort.SortStyles[i].SotType = (SortType)cboLevels[i].SelectedItem;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

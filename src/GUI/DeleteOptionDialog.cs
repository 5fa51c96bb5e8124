using System.Drawing;
using System.Windows.Forms;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Asks whether a repeating event is deleted as a whole series or only the chosen occurrence.
    /// </summary>
    public class DeleteOptionDialog : Form
    {
        RadioButton rdoSerials, rdoOccurrence;

        /// <summary>
        /// Read after ShowDialog returns. The radio buttons live until the form is disposed.
        /// </summary>
        public bool DeleteSerials
        {
            get { return rdoSerials.Checked; }
        }

        public DeleteOptionDialog()
        {
            Text = "删除重复事件";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ClientSize = new Size(300, 130);
            // Deleting just this occurrence is the default, so Enter never removes a whole series
            // by accident. Radio buttons in one container exclude each other.
            rdoOccurrence = new RadioButton { Text = "只删除此事件", Checked = true, AutoSize = true, Location = new Point(20, 15) };
            rdoSerials = new RadioButton { Text = "删除所有重复事件", AutoSize = true, Location = new Point(20, 45) };
            // The button's DialogResult closes the modal dialog with that result.
            Button btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(120, 90) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(210, 90) };
            Controls.AddRange(new System.Windows.Forms.Control[] { rdoOccurrence, rdoSerials, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}

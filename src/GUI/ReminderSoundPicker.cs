/*
 * Edits a reminder's sound setting: a check box for whether to play a sound and a text box for the
 * .wav path. Browsing for a file fills in the path and ticks the box. OK raises OnMsgReport with
 * the path text and the tick state, then closes with DialogResult.OK. Cancel closes without
 * raising the event, so listeners hear only about confirmed choices.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Chooses whether a reminder plays a sound and which .wav file; OK reports the choice through OnMsgReport.
    /// </summary>
    public class ReminderSoundPicker : Form
    {
        /// <summary>
        /// Receives the path exactly as typed or browsed, which may be empty, whether or not the
        /// box is ticked.
        /// </summary>
        public delegate void MessageReport(string path, bool reminderChecked);
        public event MessageReport OnMsgReport;

        CheckBox ckBoxSound;
        TextBox txtBoxPath;

        public ReminderSoundPicker(string soundPath, bool isChecked)
        {
            Text = "提醒声音";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 130);
            ckBoxSound = new CheckBox { Text = "播放声音", Checked = isChecked, AutoSize = true, Location = new Point(12, 12) };
            txtBoxPath = new TextBox { Text = soundPath, Location = new Point(12, 44), Width = 330 };
            Button btnBrowse = new Button { Text = "...", Location = new Point(350, 43), Width = 38 };
            btnBrowse.Click += btnBrowse_Click;
            Button btnOk = new Button { Text = "确定", Location = new Point(220, 90) };
            btnOk.Click += btnOk_Click;
            // Its DialogResult closes the form with Cancel, and btnOk_Click does not run.
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(310, 90) };
            Controls.AddRange(new System.Windows.Forms.Control[] { ckBoxSound, txtBoxPath, btnBrowse, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Sound File(*.wav)|*.wav";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtBoxPath.Text = dialog.FileName;
                // Choosing a file turns sound on; cancelling the file dialog leaves both controls
                // unchanged.
                ckBoxSound.Checked = true;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (OnMsgReport != null)
            {
                OnMsgReport(txtBoxPath.Text, ckBoxSound.Checked);
            }
            // DialogResult is set before Close so that a caller using ShowDialog gets OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

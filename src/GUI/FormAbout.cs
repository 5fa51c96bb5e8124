using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public class FormAbout : Form
    {
        /// <summary>
        /// Holds the single open instance. It is cleared on close only if it still points to this
        /// form.
        /// </summary>
        public static FormAbout staticForm;

        public FormAbout()
        {
            Text = "关于";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 120);
            // The version shown is the executing assembly's version.
            Controls.Add(new Label
            {
                Text = "Desktop iCalendar\n版本 " + Assembly.GetExecutingAssembly().GetName().Version,
                Location = new Point(20, 20), Size = new Size(260, 50)
            });
            Button btnOk = new Button { Text = "确定", Location = new Point(200, 80) };
            btnOk.Click += (s, e) => Close();
            Controls.Add(btnOk);
            // Enter and Esc both close the form.
            AcceptButton = CancelButton = btnOk;
            FormClosed += (s, e) => { if (staticForm == this) staticForm = null; };
        }
    }
}

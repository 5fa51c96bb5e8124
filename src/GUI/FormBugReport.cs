using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Tells the user that the program failed and where its log is.
    /// </summary>
    public class FormBugReport : Form
    {
        public FormBugReport()
        {
            Text = "错误";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            // TopMost keeps the error notice above the program's other windows.
            TopMost = true;
            ClientSize = new Size(400, 130);
            // The path is built by plain concatenation, so UserDataPath must end with a separator.
            Controls.Add(new Label
            {
                Text = "程序运行出错，即将关闭。\n详细信息已写入日志:\n" + Setting.UserDataPath + "log.txt",
                Location = new Point(20, 15), Size = new Size(360, 65)
            });
            Button btnClose = new Button { Text = "关闭", DialogResult = DialogResult.OK, Location = new Point(300, 90) };
            Controls.Add(btnClose);
            AcceptButton = CancelButton = btnClose;
        }
    }
}

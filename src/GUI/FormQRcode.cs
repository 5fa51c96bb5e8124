using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Properties;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Shows the QR code of the calendar's mini-program.
    /// </summary>
    public class FormQRcode : Form
    {
        public static FormQRcode staticForm;

        public FormQRcode()
        {
            Text = "小程序";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(240, 270);
            Controls.Add(new PictureBox { Image = Resources.qrcode, SizeMode = PictureBoxSizeMode.Zoom, Location = new Point(20, 10), Size = new Size(200, 200) });
            Controls.Add(new Label { Text = "微信扫码打开小程序", TextAlign = ContentAlignment.MiddleCenter, Location = new Point(20, 220), Size = new Size(200, 30) });
            FormClosed += (s, e) => { if (staticForm == this) staticForm = null; };
        }
    }
}

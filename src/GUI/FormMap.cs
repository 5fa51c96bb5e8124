using System.Drawing;
using System.Windows.Forms;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Shows where the event takes place: the latitude and longitude other clients stored with its location.
    /// </summary>
    public class FormMap : Form
    {
        public FormMap(string latitude, string longitude)
        {
            Text = "地图";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 120);
            Controls.Add(new Label { Text = "纬度: " + latitude + "\n经度: " + longitude, Location = new Point(20, 20), Size = new Size(260, 50) });
            Button btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(200, 80) };
            Controls.Add(btnOk);
            AcceptButton = CancelButton = btnOk;
        }
    }
}

/*
 * A WinForms dialog that forms the second printing step. It lets the user pick a printer, a page
 * range and an orientation, and writes those choices into the PrintDocument of a new PrintPage1.
 * It then shows that document in a PrintPreviewDialog, or prints it and closes. All controls are
 * built in code in the constructor. Both the preview and print buttons call ApplySettings first,
 * so the document carries the current choices.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
namespace Jalveren.BigCalendar.Print
{
    /// <summary>
    /// 打印第二步：选择打印机、页码范围和方向，预览或打印。
    /// 页面由 new PrintPage1() 的 printDocument 生成，它取用第一步留在静态变量里的范围和选项。
    /// </summary>
    public class PrintPage2 : Form
    {
        /// <summary>
        /// Each dialog makes its own PrintPage1, whose printDocument is the document this dialog
        /// previews and prints.
        /// </summary>
        private PrintPage1 printPage = new PrintPage1();
        private ComboBox comboPrinter = new ComboBox();
        private RadioButton radioAll = new RadioButton(), radioSome = new RadioButton();
        private RadioButton radioPortrait = new RadioButton(), radioLandscape = new RadioButton();
        private NumericUpDown numFrom = new NumericUpDown(), numTo = new NumericUpDown();
        private Button buttonPreview = new Button(), buttonPrint = new Button(), buttonCancel = new Button();

        /// <summary>
        /// 要打印的文档
        /// </summary>
        internal PrintDocument Document { get { return printPage.printDocument; } }

        public PrintPage2()
        {
            Text = "打印";
            Font = new Font("Microsoft YaHei", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(380, 250);
            Add(new Label { Text = "打印机", AutoSize = true }, 12, 15);
            comboPrinter.DropDownStyle = ComboBoxStyle.DropDownList;
            comboPrinter.Width = 270;
            Add(comboPrinter, 95, 12);
            foreach (string name in PrinterSettings.InstalledPrinters) comboPrinter.Items.Add(name);
            // The document's current printer is preselected only if it is in the installed list.
            // Otherwise nothing is selected and ApplySettings leaves the printer name alone.
            if (comboPrinter.Items.Contains(Document.PrinterSettings.PrinterName)) comboPrinter.SelectedItem = Document.PrinterSettings.PrinterName;

            GroupBox range = new GroupBox { Text = "页码范围", Bounds = new Rectangle(12, 50, 356, 80) };
            radioAll.Text = "全部"; radioAll.Checked = true; radioAll.Bounds = new Rectangle(10, 20, 80, 24);
            radioSome.Text = "页码"; radioSome.Name = "radioSome"; radioSome.Bounds = new Rectangle(10, 48, 70, 24);
            numFrom.Name = "numFrom"; numTo.Name = "numTo";
            // Page numbers can range from 1 to 9999.
            numFrom.Minimum = numTo.Minimum = 1;
            numFrom.Maximum = numTo.Maximum = 9999;
            numFrom.Bounds = new Rectangle(85, 48, 70, 24);
            numTo.Bounds = new Rectangle(195, 48, 70, 24);
            range.Controls.AddRange(new System.Windows.Forms.Control[] { radioAll, radioSome, numFrom, new Label { Text = "至", Bounds = new Rectangle(165, 50, 25, 20) }, numTo });
            Controls.Add(range);

            GroupBox orientation = new GroupBox { Text = "方向", Bounds = new Rectangle(12, 135, 356, 55) };
            radioPortrait.Text = "纵向"; radioPortrait.Bounds = new Rectangle(10, 22, 80, 24);
            radioLandscape.Text = "横向"; radioLandscape.Bounds = new Rectangle(100, 22, 80, 24);
            // Landscape is the default orientation.
            radioLandscape.Checked = true;
            orientation.Controls.AddRange(new System.Windows.Forms.Control[] { radioPortrait, radioLandscape });
            Controls.Add(orientation);

            buttonPreview.Text = "预览";
            buttonPrint.Text = "打印"; buttonPrint.Name = "buttonPrint";
            buttonCancel.Text = "取消";
            Add(buttonPreview, 106, 205);
            Add(buttonPrint, 194, 205);
            Add(buttonCancel, 282, 205);
            buttonPreview.Click += new EventHandler(buttonPreview_Click);
            buttonPrint.Click += new EventHandler(buttonPrint_Click);
            buttonCancel.Click += delegate { Close(); };
            // Enter prints and Esc closes.
            AcceptButton = buttonPrint;
            CancelButton = buttonCancel;
        }

        private void Add(System.Windows.Forms.Control c, int x, int y)
        {
            c.Location = new Point(x, y);
            Controls.Add(c);
        }

        /// <summary>
        /// 把界面上的选择写进文档的打印设置
        /// </summary>
        private void ApplySettings()
        {
            PrinterSettings settings = Document.PrinterSettings;
            // The name is changed only when a printer is selected. With DropDownList, Text is the
            // selected item.
            if (comboPrinter.SelectedItem != null) settings.PrinterName = comboPrinter.Text;
            // Orientation is set on DefaultPageSettings, not on the printer settings.
            Document.DefaultPageSettings.Landscape = radioLandscape.Checked;
            settings.PrintRange = radioSome.Checked ? PrintRange.SomePages : PrintRange.AllPages;
            settings.FromPage = (int)numFrom.Value;
            // ToPage is never below FromPage. Example: a range of 5 to 3 becomes 5 to 5.
            settings.ToPage = (int)Math.Max(numFrom.Value, numTo.Value);
        }

        private void buttonPreview_Click(object sender, EventArgs e)
        {
            ApplySettings();
            // The preview dialog is disposed when it closes. The document itself is kept.
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                dialog.Document = Document;
                dialog.ShowDialog(this);
            }
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            ApplySettings();
            // The dialog closes once Print returns.
            Document.Print();
            Close();
        }
    }
}

/*
 * A WinForms user control that edits appearance settings: the skin, the transparency, the calendar
 * window style and the display screen. The constructor builds the controls, fills the localized
 * labels, builds the skin list from the skin folders on disk and lists one entry per attached
 * screen. SetAttribute copies an AppearenceSetting into the controls and only then attaches the
 * change handlers. GetAttribute reads the controls back into a new AppearenceSetting. After that,
 * any user edit sets Changed and calls OnChanged.
 */
using DesktopiCalendar.Kernel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Media;

namespace DesktopiCalendar.GUI
{
    public class UctrlAppearanceSetting : UserControl
    {
        /// <summary>
        /// Callback run after each user edit once SetAttribute has attached the handlers; the
        /// handlers check it for null before calling it.
        /// </summary>
        public SettingChanged OnChanged;
        /// <summary>
        /// Set to true by the change handlers; nothing in this class sets it back to false.
        /// </summary>
        public bool Changed;

        /// <summary>
        /// Style name taken from the last SetAttribute call or from the StyleName setter, used as
        /// GetAttribute's fallback and as labelBackColor_Click's comparison value.
        /// </summary>
        private string styleName;
        public string StyleName
        {
            set { styleName = value; }
        }

        public UctrlAppearanceSetting()
        {
            InitializeComponent();
            InitUIString();

            // The designer's item list is discarded and replaced with the numbers 1..N, so two
            // monitors give items 1 and 2, with index 0 selected.
            comboBoxScreen.Items.Clear();
            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                comboBoxScreen.Items.Add(i + 1);
            }
            comboBoxScreen.SelectedIndex = 0;
        }

        private void InitUIString()
        {
            // The designer's fixed skin names are cleared so that only the folders found on disk
            // are offered.
            cboBoxChooseskin.Items.Clear();

            grpBoxAppearance.Text = Languages.FmtResString("uctrlAppearanceSettinggrpBoxAppearanceText");
            lblOpaque.Text = Languages.FmtResString("uctrlAppearanceSettinglblOpaqueText");
            lblePercent.Text = Languages.FmtResString("uctrlAppearanceSettinglblePercentText");
            lblTransparent.Text = Languages.FmtResString("uctrlAppearanceSettinglblTransparentText");
            btnEditskin.Text = Languages.FmtResString("uctrlAppearanceSettingbtnEditskinText");
            lblChooseskin.Text = Languages.FmtResString("uctrlAppearanceSettinglblChooseskinText");

            cboBoxChooseskin.Items.AddRange(GetSkinList().ToArray());
        }

        private List<string> GetSkinList()
        {
            // Each direct subfolder of the skin root counts as a skin only if it holds a skin.xml
            // file, and the folder name becomes the list item, in the order GetDirectories
            // returns.
            DirectoryInfo rootDir = new DirectoryInfo(Setting.Instance().AppSkinRootPath);
            List<string> skinList = new List<string>();
            DirectoryInfo[] dirArray = rootDir.GetDirectories();
            for (int i = 0; i < dirArray.Length; ++i)
            {
                string skinXmlFile = dirArray[i].FullName + "\\skin.xml";
                if (File.Exists(skinXmlFile))
                {
                    skinList.Add(dirArray[i].Name);
                }
            }
            return skinList;
        }
        public void SetAttribute(AppearenceSetting settings, string osType)
        {
            styleName = settings.StyleName;

            rdoBtnSidebar.Checked = settings.Sidebar;
            rdobtnNormal.Checked = settings.Normal;
            rdoBtnSingleLine.Checked = settings.SingleLine;
            // The items are ints, so both sides are compared as strings: Screen 2 matches item "2"
            // at index 1. If nothing matches, the selection stays where the constructor left it.
            for (int i = 0; i < comboBoxScreen.Items.Count; i++)
            {
                if (comboBoxScreen.Items[i].ToString() == settings.Screen.ToString())
                {
                    comboBoxScreen.SelectedIndex = i;
                    break;
                }
            }
             

            // The designer sets the range to 0..100, so a stored value outside it throws
            // ArgumentOutOfRangeException.
            trackBar1.Value = settings.Transparent;
            lblePercent.Text = trackBar1.Value.ToString() + "%";
            // If the stored style is not an installed skin, the selection is left unchanged.
            for (int i = 0; i < cboBoxChooseskin.Items.Count; i++)
            {
                if (cboBoxChooseskin.Items[i].ToString() == settings.StyleName)
                {
                    cboBoxChooseskin.SelectedIndex = i;
                    break;
                }
            }

            // Handlers are attached only after the values are loaded, so the assignments above do
            // not set Changed or call OnChanged.
            trackBar1.Scroll += new EventHandler(trackBar1_Scroll);
            cboBoxChooseskin.SelectedIndexChanged += new EventHandler(ctlChanged);
            comboBoxScreen.SelectedIndexChanged += new EventHandler(ctlChanged);
            rdobtnNormal.CheckedChanged += new EventHandler(ctlChanged);
            rdoBtnSingleLine.CheckedChanged += new EventHandler(ctlChanged);
            rdoBtnSidebar.CheckedChanged += new EventHandler(ctlChanged);
        }

        public AppearenceSetting GetAttribute(bool movable)
        {
            AppearenceSetting settings = new AppearenceSetting();
            settings.Normal = rdobtnNormal.Checked;
            settings.Sidebar = rdoBtnSidebar.Checked;
            settings.SingleLine = rdoBtnSingleLine.Checked;
            // If the saved style matched no installed skin, nothing is selected and the saved style
            // name is kept.
            settings.StyleName = cboBoxChooseskin.SelectedItem != null ? cboBoxChooseskin.SelectedItem.ToString() : styleName;
            settings.Transparent = trackBar1.Value;
            settings.Movable = movable;
            // SelectedIndex is -1 when nothing is selected, and then Screen keeps its default;
            // index 1 maps back to screen 2.
            if (comboBoxScreen.SelectedIndex >= 0)
            {
                settings.Screen = comboBoxScreen.SelectedIndex + 1;
            }
            return settings;
        }

        /// <summary>
        /// Keeps the percent label in step with the slider before reporting the change.
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            lblePercent.Text = trackBar1.Value.ToString() + "%";

            Changed = true;
            if (OnChanged != null)
                OnChanged();
        }

        private void ctlChanged(object sender, EventArgs e)
        {
            Changed = true;
            if (OnChanged != null)
                OnChanged();
        }

        /// <summary>
        /// Keeps a single shared skin editor window, creating it on first use and bringing it to
        /// the front after that.
        /// </summary>
        private void btnEditskin_Click(object sender, EventArgs e)
        {
            if (FormSkinEdit.staticForm == null)
            {
                FormSkinEdit.staticForm = new FormSkinEdit(6);
                FormSkinEdit.staticForm.Show();
            }
            else
            {
                FormSkinEdit.staticForm.Activate();
            }
        }

        /// <summary>
        /// When no skin is selected, or the selected skin is the current style, the shared editor
        /// is used; any other skin opens its own modal editor by folder name.
        /// </summary>
        private void labelBackColor_Click(object sender, EventArgs e)
        {
            if (cboBoxChooseskin.SelectedItem == null || cboBoxChooseskin.SelectedItem.ToString() == styleName)
            {
                if (FormSkinEdit.staticForm == null)
                {
                    FormSkinEdit.staticForm = new FormSkinEdit(0);
                    FormSkinEdit.staticForm.Show();
                }
                else
                {
                    FormSkinEdit.staticForm.Activate();
                }
            }
            else
            {
                FormSkinEdit f = new FormSkinEdit(cboBoxChooseskin.SelectedItem.ToString());
                f.ShowDialog();
            }
        }

        #region Windows 窗体设计器生成的代码

        private IContainer components = null;

        private GroupBox grpBoxAppearance;
        private GroupBox grpBoxWindowsStyle;
        private TrackBar trackBar1;
        private Label lblOpaque;
        private Label lblePercent;
        private Label lblTransparent;
        private Button btnEditskin;
        private Label lblChooseskin;
        private RadioButton rdobtnNormal;
        private RadioButton rdoBtnSingleLine;
        private RadioButton rdoBtnSidebar;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private ComboBox cboBoxChooseskin;
        private GroupBox groupBox1;
        private ComboBox comboBoxScreen;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the skin combo starts disabled and the transparency panel hidden, and
        /// both combo item lists set here are replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpBoxAppearance = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cboBoxChooseskin = new System.Windows.Forms.ComboBox();
            this.lblChooseskin = new System.Windows.Forms.Label();
            this.btnEditskin = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblePercent = new System.Windows.Forms.Label();
            this.lblTransparent = new System.Windows.Forms.Label();
            this.lblOpaque = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.grpBoxWindowsStyle = new System.Windows.Forms.GroupBox();
            this.rdobtnNormal = new System.Windows.Forms.RadioButton();
            this.rdoBtnSingleLine = new System.Windows.Forms.RadioButton();
            this.rdoBtnSidebar = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxScreen = new System.Windows.Forms.ComboBox();
            this.grpBoxAppearance.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.grpBoxWindowsStyle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxAppearance
            // 
            this.grpBoxAppearance.Controls.Add(this.tableLayoutPanel2);
            this.grpBoxAppearance.Controls.Add(this.tableLayoutPanel1);
            this.grpBoxAppearance.Font = new System.Drawing.Font("微软雅黑", 8.25F);
            this.grpBoxAppearance.Location = new System.Drawing.Point(4, 4);
            this.grpBoxAppearance.Margin = new System.Windows.Forms.Padding(4);
            this.grpBoxAppearance.Name = "grpBoxAppearance";
            this.grpBoxAppearance.Padding = new System.Windows.Forms.Padding(4);
            this.grpBoxAppearance.Size = new System.Drawing.Size(516, 183);
            this.grpBoxAppearance.TabIndex = 0;
            this.grpBoxAppearance.TabStop = false;
            this.grpBoxAppearance.Text = "Skin";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 347F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tableLayoutPanel2.Controls.Add(this.cboBoxChooseskin, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblChooseskin, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnEditskin, 2, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(9, 30);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(498, 78);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // cboBoxChooseskin
            // 
            this.cboBoxChooseskin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.cboBoxChooseskin, 2);
            this.cboBoxChooseskin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxChooseskin.Enabled = false;
            this.cboBoxChooseskin.FormattingEnabled = true;
            this.cboBoxChooseskin.Items.AddRange(new object[] {
            "BlackBox",
            "Blue-black",
            "Glass",
            "Glass2",
            "Metal",
            "SemiTrans",
            "Trans(blue_small)",
            "Trans(Large)",
            "Trans(white_small)"});
            this.cboBoxChooseskin.Location = new System.Drawing.Point(4, 45);
            this.cboBoxChooseskin.Margin = new System.Windows.Forms.Padding(4);
            this.cboBoxChooseskin.Name = "cboBoxChooseskin";
            this.cboBoxChooseskin.Size = new System.Drawing.Size(360, 31);
            this.cboBoxChooseskin.TabIndex = 2;
            // 
            // lblChooseskin
            // 
            this.lblChooseskin.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblChooseskin.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.lblChooseskin, 3);
            this.lblChooseskin.Location = new System.Drawing.Point(4, 8);
            this.lblChooseskin.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblChooseskin.Name = "lblChooseskin";
            this.lblChooseskin.Size = new System.Drawing.Size(108, 23);
            this.lblChooseskin.TabIndex = 0;
            this.lblChooseskin.Text = "Choose skin";
            // 
            // btnEditskin
            // 
            this.btnEditskin.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnEditskin.Location = new System.Drawing.Point(382, 43);
            this.btnEditskin.Margin = new System.Windows.Forms.Padding(4);
            this.btnEditskin.Name = "btnEditskin";
            this.btnEditskin.Size = new System.Drawing.Size(112, 31);
            this.btnEditskin.TabIndex = 1;
            this.btnEditskin.Text = "Edit skin";
            this.btnEditskin.UseVisualStyleBackColor = true;
            this.btnEditskin.Click += new System.EventHandler(this.btnEditskin_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 168F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblePercent, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblTransparent, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblOpaque, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.trackBar1, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(9, 140);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(498, 72);
            this.tableLayoutPanel1.TabIndex = 2;
            this.tableLayoutPanel1.Visible = false;
            // 
            // lblePercent
            // 
            this.lblePercent.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblePercent.AutoSize = true;
            this.lblePercent.Location = new System.Drawing.Point(221, 3);
            this.lblePercent.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblePercent.Name = "lblePercent";
            this.lblePercent.Size = new System.Drawing.Size(55, 23);
            this.lblePercent.TabIndex = 4;
            this.lblePercent.Text = "100%";
            // 
            // lblTransparent
            // 
            this.lblTransparent.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTransparent.AutoSize = true;
            this.lblTransparent.Location = new System.Drawing.Point(4, 3);
            this.lblTransparent.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTransparent.Name = "lblTransparent";
            this.lblTransparent.Size = new System.Drawing.Size(105, 23);
            this.lblTransparent.TabIndex = 3;
            this.lblTransparent.Text = "Transparent";
            // 
            // lblOpaque
            // 
            this.lblOpaque.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblOpaque.AutoSize = true;
            this.lblOpaque.Location = new System.Drawing.Point(419, 3);
            this.lblOpaque.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOpaque.Name = "lblOpaque";
            this.lblOpaque.Size = new System.Drawing.Size(75, 23);
            this.lblOpaque.TabIndex = 5;
            this.lblOpaque.Text = "Opaque";
            // 
            // trackBar1
            // 
            this.trackBar1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tableLayoutPanel1.SetColumnSpan(this.trackBar1, 3);
            this.trackBar1.LargeChange = 1;
            this.trackBar1.Location = new System.Drawing.Point(4, 35);
            this.trackBar1.Margin = new System.Windows.Forms.Padding(4);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(490, 33);
            this.trackBar1.TabIndex = 2;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar1.Value = 1;
            // 
            // grpBoxWindowsStyle
            // 
            this.grpBoxWindowsStyle.Controls.Add(this.rdobtnNormal);
            this.grpBoxWindowsStyle.Controls.Add(this.rdoBtnSingleLine);
            this.grpBoxWindowsStyle.Controls.Add(this.rdoBtnSidebar);
            this.grpBoxWindowsStyle.Font = new System.Drawing.Font("微软雅黑", 8.25F);
            this.grpBoxWindowsStyle.Location = new System.Drawing.Point(4, 212);
            this.grpBoxWindowsStyle.Margin = new System.Windows.Forms.Padding(4);
            this.grpBoxWindowsStyle.Name = "grpBoxWindowsStyle";
            this.grpBoxWindowsStyle.Padding = new System.Windows.Forms.Padding(4);
            this.grpBoxWindowsStyle.Size = new System.Drawing.Size(516, 144);
            this.grpBoxWindowsStyle.TabIndex = 1;
            this.grpBoxWindowsStyle.TabStop = false;
            this.grpBoxWindowsStyle.Text = "日历样式";
            // 
            // rdobtnNormal
            // 
            this.rdobtnNormal.AutoSize = true;
            this.rdobtnNormal.Location = new System.Drawing.Point(14, 99);
            this.rdobtnNormal.Margin = new System.Windows.Forms.Padding(4);
            this.rdobtnNormal.Name = "rdobtnNormal";
            this.rdobtnNormal.Size = new System.Drawing.Size(69, 27);
            this.rdobtnNormal.TabIndex = 5;
            this.rdobtnNormal.TabStop = true;
            this.rdobtnNormal.Text = "常规";
            this.rdobtnNormal.UseVisualStyleBackColor = true;
            // 
            // rdoBtnSingleLine
            // 
            this.rdoBtnSingleLine.AutoSize = true;
            this.rdoBtnSingleLine.Location = new System.Drawing.Point(14, 64);
            this.rdoBtnSingleLine.Margin = new System.Windows.Forms.Padding(4);
            this.rdoBtnSingleLine.Name = "rdoBtnSingleLine";
            this.rdoBtnSingleLine.Size = new System.Drawing.Size(69, 27);
            this.rdoBtnSingleLine.TabIndex = 4;
            this.rdoBtnSingleLine.TabStop = true;
            this.rdoBtnSingleLine.Text = "单行";
            this.rdoBtnSingleLine.UseVisualStyleBackColor = true;
            // 
            // rdoBtnSidebar
            // 
            this.rdoBtnSidebar.AutoSize = true;
            this.rdoBtnSidebar.Location = new System.Drawing.Point(16, 30);
            this.rdoBtnSidebar.Margin = new System.Windows.Forms.Padding(4);
            this.rdoBtnSidebar.Name = "rdoBtnSidebar";
            this.rdoBtnSidebar.Size = new System.Drawing.Size(132, 27);
            this.rdoBtnSidebar.TabIndex = 3;
            this.rdoBtnSidebar.TabStop = true;
            this.rdoBtnSidebar.Text = "侧边栏(默认)";
            this.rdoBtnSidebar.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxScreen);
            this.groupBox1.Font = new System.Drawing.Font("微软雅黑", 8.25F);
            this.groupBox1.Location = new System.Drawing.Point(4, 359);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(516, 78);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "显示屏幕";
            // 
            // comboBoxScreen
            // 
            this.comboBoxScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxScreen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxScreen.FormattingEnabled = true;
            this.comboBoxScreen.Items.AddRange(new object[] {
            "BlackBox",
            "Blue-black",
            "Glass",
            "Glass2",
            "Metal",
            "SemiTrans",
            "Trans(blue_small)",
            "Trans(Large)",
            "Trans(white_small)"});
            this.comboBoxScreen.Location = new System.Drawing.Point(8, 30);
            this.comboBoxScreen.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxScreen.Name = "comboBoxScreen";
            this.comboBoxScreen.Size = new System.Drawing.Size(365, 31);
            this.comboBoxScreen.TabIndex = 3;
            // 
            // UctrlAppearanceSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpBoxWindowsStyle);
            this.Controls.Add(this.grpBoxAppearance);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "UctrlAppearanceSetting";
            this.Size = new System.Drawing.Size(525, 471);
            this.grpBoxAppearance.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.grpBoxWindowsStyle.ResumeLayout(false);
            this.grpBoxWindowsStyle.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

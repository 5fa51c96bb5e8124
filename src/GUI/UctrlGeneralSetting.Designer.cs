namespace DesktopiCalendar.GUI
{
    partial class UctrlGeneralSetting
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.gBoxGeneral = new System.Windows.Forms.GroupBox();
            this.checkBoxHide = new System.Windows.Forms.CheckBox();
            this.checkBoxTraditional = new System.Windows.Forms.CheckBox();
            this.checkBoxSidebarMode = new System.Windows.Forms.CheckBox();
            this.checkBoxUpdate = new System.Windows.Forms.CheckBox();
            this.ckBoxFirstDayOfWeek = new System.Windows.Forms.CheckBox();
            this.ckBoxRunAtStartup = new System.Windows.Forms.CheckBox();
            this.btnBrowser = new System.Windows.Forms.Button();
            this.txtBoxReminderWav = new System.Windows.Forms.TextBox();
            this.lblSound = new System.Windows.Forms.Label();
            this.ckBoxHourlyTimeAnnouncement = new System.Windows.Forms.CheckBox();
            this.gBoxDisplay = new System.Windows.Forms.GroupBox();
            this.ckBoxDispalyCalendar = new System.Windows.Forms.CheckBox();
            this.ckBoxDisplayTodo = new System.Windows.Forms.CheckBox();
            this.ckBoxDispalyWeather = new System.Windows.Forms.CheckBox();
            this.ckBoxDisplayEvent = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gBoxGeneral.SuspendLayout();
            this.gBoxDisplay.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gBoxGeneral
            // 
            this.gBoxGeneral.Controls.Add(this.checkBoxHide);
            this.gBoxGeneral.Controls.Add(this.checkBoxTraditional);
            this.gBoxGeneral.Controls.Add(this.checkBoxSidebarMode);
            this.gBoxGeneral.Controls.Add(this.checkBoxUpdate);
            this.gBoxGeneral.Controls.Add(this.ckBoxFirstDayOfWeek);
            this.gBoxGeneral.Controls.Add(this.ckBoxRunAtStartup);
            this.gBoxGeneral.Font = new System.Drawing.Font("微软雅黑", 8.25F);
            this.gBoxGeneral.Location = new System.Drawing.Point(4, 4);
            this.gBoxGeneral.Margin = new System.Windows.Forms.Padding(4);
            this.gBoxGeneral.Name = "gBoxGeneral";
            this.gBoxGeneral.Padding = new System.Windows.Forms.Padding(4);
            this.gBoxGeneral.Size = new System.Drawing.Size(516, 148);
            this.gBoxGeneral.TabIndex = 0;
            this.gBoxGeneral.TabStop = false;
            this.gBoxGeneral.Text = "General";
            // 
            // checkBoxHide
            // 
            this.checkBoxHide.AutoSize = true;
            this.checkBoxHide.Location = new System.Drawing.Point(10, 100);
            this.checkBoxHide.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxHide.Name = "checkBoxHide";
            this.checkBoxHide.Size = new System.Drawing.Size(104, 27);
            this.checkBoxHide.TabIndex = 8;
            this.checkBoxHide.Text = "自动隐藏";
            this.checkBoxHide.UseVisualStyleBackColor = true;
            // 
            // checkBoxTraditional
            // 
            this.checkBoxTraditional.AutoSize = true;
            this.checkBoxTraditional.Location = new System.Drawing.Point(10, 65);
            this.checkBoxTraditional.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxTraditional.Name = "checkBoxTraditional";
            this.checkBoxTraditional.Size = new System.Drawing.Size(104, 27);
            this.checkBoxTraditional.TabIndex = 7;
            this.checkBoxTraditional.Text = "显示农历";
            this.checkBoxTraditional.UseVisualStyleBackColor = true;
            // 
            // checkBoxSidebarMode
            // 
            this.checkBoxSidebarMode.AutoSize = true;
            this.checkBoxSidebarMode.Location = new System.Drawing.Point(226, 100);
            this.checkBoxSidebarMode.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxSidebarMode.Name = "checkBoxSidebarMode";
            this.checkBoxSidebarMode.Size = new System.Drawing.Size(121, 27);
            this.checkBoxSidebarMode.TabIndex = 6;
            this.checkBoxSidebarMode.Text = "侧边栏模式";
            this.checkBoxSidebarMode.UseVisualStyleBackColor = true;
            // 
            // checkBoxUpdate
            // 
            this.checkBoxUpdate.AutoSize = true;
            this.checkBoxUpdate.Location = new System.Drawing.Point(226, 65);
            this.checkBoxUpdate.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxUpdate.Name = "checkBoxUpdate";
            this.checkBoxUpdate.Size = new System.Drawing.Size(155, 27);
            this.checkBoxUpdate.TabIndex = 5;
            this.checkBoxUpdate.Text = "启动时检查更新";
            this.checkBoxUpdate.UseVisualStyleBackColor = true;
            // 
            // ckBoxFirstDayOfWeek
            // 
            this.ckBoxFirstDayOfWeek.AutoSize = true;
            this.ckBoxFirstDayOfWeek.Location = new System.Drawing.Point(10, 30);
            this.ckBoxFirstDayOfWeek.Margin = new System.Windows.Forms.Padding(4);
            this.ckBoxFirstDayOfWeek.Name = "ckBoxFirstDayOfWeek";
            this.ckBoxFirstDayOfWeek.Size = new System.Drawing.Size(121, 27);
            this.ckBoxFirstDayOfWeek.TabIndex = 2;
            this.ckBoxFirstDayOfWeek.Text = "周日为首日";
            this.ckBoxFirstDayOfWeek.UseVisualStyleBackColor = true;
            // 
            // ckBoxRunAtStartup
            // 
            this.ckBoxRunAtStartup.AutoSize = true;
            this.ckBoxRunAtStartup.Location = new System.Drawing.Point(226, 30);
            this.ckBoxRunAtStartup.Margin = new System.Windows.Forms.Padding(4);
            this.ckBoxRunAtStartup.Name = "ckBoxRunAtStartup";
            this.ckBoxRunAtStartup.Size = new System.Drawing.Size(121, 27);
            this.ckBoxRunAtStartup.TabIndex = 0;
            this.ckBoxRunAtStartup.Text = "随系统启动";
            this.ckBoxRunAtStartup.UseVisualStyleBackColor = true;
            // 
            // btnBrowser
            // 
            this.btnBrowser.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnBrowser.Location = new System.Drawing.Point(406, 45);
            this.btnBrowser.Margin = new System.Windows.Forms.Padding(4);
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Size = new System.Drawing.Size(50, 33);
            this.btnBrowser.TabIndex = 4;
            this.btnBrowser.Text = "...";
            this.btnBrowser.UseVisualStyleBackColor = true;
            this.btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
            // 
            // txtBoxReminderWav
            // 
            this.txtBoxReminderWav.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxReminderWav.Location = new System.Drawing.Point(146, 48);
            this.txtBoxReminderWav.Margin = new System.Windows.Forms.Padding(4);
            this.txtBoxReminderWav.MaxLength = 258;
            this.txtBoxReminderWav.Name = "txtBoxReminderWav";
            this.txtBoxReminderWav.Size = new System.Drawing.Size(252, 28);
            this.txtBoxReminderWav.TabIndex = 3;
            // 
            // lblSound
            // 
            this.lblSound.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblSound.AutoSize = true;
            this.lblSound.Location = new System.Drawing.Point(4, 53);
            this.lblSound.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSound.Name = "lblSound";
            this.lblSound.Size = new System.Drawing.Size(134, 18);
            this.lblSound.TabIndex = 3;
            this.lblSound.Text = "Reminder sound";
            // 
            // ckBoxHourlyTimeAnnouncement
            // 
            this.ckBoxHourlyTimeAnnouncement.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckBoxHourlyTimeAnnouncement.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.ckBoxHourlyTimeAnnouncement, 3);
            this.ckBoxHourlyTimeAnnouncement.Location = new System.Drawing.Point(4, 9);
            this.ckBoxHourlyTimeAnnouncement.Margin = new System.Windows.Forms.Padding(4);
            this.ckBoxHourlyTimeAnnouncement.Name = "ckBoxHourlyTimeAnnouncement";
            this.ckBoxHourlyTimeAnnouncement.Size = new System.Drawing.Size(250, 22);
            this.ckBoxHourlyTimeAnnouncement.TabIndex = 1;
            this.ckBoxHourlyTimeAnnouncement.Text = "Hourly time announcement";
            this.ckBoxHourlyTimeAnnouncement.UseVisualStyleBackColor = true;
            // 
            // gBoxDisplay
            // 
            this.gBoxDisplay.Controls.Add(this.ckBoxDispalyCalendar);
            this.gBoxDisplay.Controls.Add(this.ckBoxDisplayTodo);
            this.gBoxDisplay.Controls.Add(this.ckBoxDispalyWeather);
            this.gBoxDisplay.Controls.Add(this.ckBoxDisplayEvent);
            this.gBoxDisplay.Font = new System.Drawing.Font("微软雅黑", 8.25F);
            this.gBoxDisplay.Location = new System.Drawing.Point(4, 280);
            this.gBoxDisplay.Margin = new System.Windows.Forms.Padding(4);
            this.gBoxDisplay.Name = "gBoxDisplay";
            this.gBoxDisplay.Padding = new System.Windows.Forms.Padding(4);
            this.gBoxDisplay.Size = new System.Drawing.Size(516, 114);
            this.gBoxDisplay.TabIndex = 1;
            this.gBoxDisplay.TabStop = false;
            this.gBoxDisplay.Text = "Display";
            // 
            // ckBoxDispalyCalendar
            // 
            this.ckBoxDispalyCalendar.AutoSize = true;
            this.ckBoxDispalyCalendar.Location = new System.Drawing.Point(226, 41);
            this.ckBoxDispalyCalendar.Margin = new System.Windows.Forms.Padding(4);
            this.ckBoxDispalyCalendar.Name = "ckBoxDispalyCalendar";
            this.ckBoxDispalyCalendar.Size = new System.Drawing.Size(104, 27);
            this.ckBoxDispalyCalendar.TabIndex = 3;
            this.ckBoxDispalyCalendar.Text = "显示日历";
            this.ckBoxDispalyCalendar.UseVisualStyleBackColor = true;
            // 
            // ckBoxDisplayTodo
            // 
            this.ckBoxDisplayTodo.AutoSize = true;
            this.ckBoxDisplayTodo.Location = new System.Drawing.Point(8, 76);
            this.ckBoxDisplayTodo.Margin = new System.Windows.Forms.Padding(4);
            this.ckBoxDisplayTodo.Name = "ckBoxDisplayTodo";
            this.ckBoxDisplayTodo.Size = new System.Drawing.Size(104, 27);
            this.ckBoxDisplayTodo.TabIndex = 1;
            this.ckBoxDisplayTodo.Text = "显示任务";
            this.ckBoxDisplayTodo.UseVisualStyleBackColor = true;
            this.ckBoxDisplayTodo.Visible = false;
            // 
            // ckBoxDispalyWeather
            // 
            this.ckBoxDispalyWeather.AutoSize = true;
            this.ckBoxDispalyWeather.Location = new System.Drawing.Point(8, 41);
            this.ckBoxDispalyWeather.Margin = new System.Windows.Forms.Padding(4);
            this.ckBoxDispalyWeather.Name = "ckBoxDispalyWeather";
            this.ckBoxDispalyWeather.Size = new System.Drawing.Size(104, 27);
            this.ckBoxDispalyWeather.TabIndex = 2;
            this.ckBoxDispalyWeather.Text = "显示天气";
            this.ckBoxDispalyWeather.UseVisualStyleBackColor = true;
            // 
            // ckBoxDisplayEvent
            // 
            this.ckBoxDisplayEvent.AutoSize = true;
            this.ckBoxDisplayEvent.Location = new System.Drawing.Point(226, 76);
            this.ckBoxDisplayEvent.Margin = new System.Windows.Forms.Padding(4);
            this.ckBoxDisplayEvent.Name = "ckBoxDisplayEvent";
            this.ckBoxDisplayEvent.Size = new System.Drawing.Size(104, 27);
            this.ckBoxDisplayEvent.TabIndex = 0;
            this.ckBoxDisplayEvent.Text = "显示事件";
            this.ckBoxDisplayEvent.UseVisualStyleBackColor = true;
            this.ckBoxDisplayEvent.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Location = new System.Drawing.Point(4, 160);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(516, 112);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Announcement";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 260F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.btnBrowser, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.ckBoxHourlyTimeAnnouncement, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtBoxReminderWav, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSound, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 25);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(508, 83);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // UctrlGeneralSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gBoxDisplay);
            this.Controls.Add(this.gBoxGeneral);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "UctrlGeneralSetting";
            this.Size = new System.Drawing.Size(525, 471);
            this.gBoxGeneral.ResumeLayout(false);
            this.gBoxGeneral.PerformLayout();
            this.gBoxDisplay.ResumeLayout(false);
            this.gBoxDisplay.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gBoxGeneral;
        private System.Windows.Forms.Label lblSound;
        private System.Windows.Forms.CheckBox ckBoxFirstDayOfWeek;
        private System.Windows.Forms.CheckBox ckBoxHourlyTimeAnnouncement;
        private System.Windows.Forms.CheckBox ckBoxRunAtStartup;
        private System.Windows.Forms.GroupBox gBoxDisplay;
        private System.Windows.Forms.Button btnBrowser;
        private System.Windows.Forms.TextBox txtBoxReminderWav;
        private System.Windows.Forms.CheckBox ckBoxDispalyWeather;
        private System.Windows.Forms.CheckBox ckBoxDisplayEvent;
        private System.Windows.Forms.CheckBox ckBoxDisplayTodo;
        private System.Windows.Forms.CheckBox checkBoxUpdate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox checkBoxSidebarMode;
        private System.Windows.Forms.CheckBox checkBoxTraditional;
        private System.Windows.Forms.CheckBox checkBoxHide;
        private System.Windows.Forms.CheckBox ckBoxDispalyCalendar;
    }
}

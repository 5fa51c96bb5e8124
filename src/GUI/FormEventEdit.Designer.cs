namespace DesktopiCalendar.GUI
{
	partial class FormEventEdit
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEventEdit));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageEvent = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.dtPickerToTime = new DesktopiCalendar.Control.NullableDateTimePicker();
			this.lblCalendar = new System.Windows.Forms.Label();
			this.cboBoxAlarm = new System.Windows.Forms.ComboBox();
			this.dtPickerFromTime = new DesktopiCalendar.Control.NullableDateTimePicker();
			this.lblAlarm = new System.Windows.Forms.Label();
			this.cboBoxCategory = new System.Windows.Forms.ComboBox();
			this.cboBoxCalendar = new System.Windows.Forms.ComboBox();
			this.lblCategory = new System.Windows.Forms.Label();
			this.txtBoxSummary = new System.Windows.Forms.TextBox();
			this.txtBoxLocation = new System.Windows.Forms.TextBox();
			this.lblSummary = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblFrom = new System.Windows.Forms.Label();
			this.lblTo = new System.Windows.Forms.Label();
			this.lblLocation = new System.Windows.Forms.Label();
			this.dtPickerFromDate = new System.Windows.Forms.DateTimePicker();
			this.dtPickerToDate = new System.Windows.Forms.DateTimePicker();
			this.lblTimeToAlarm = new System.Windows.Forms.Label();
			this.ckBoxAllDay = new System.Windows.Forms.CheckBox();
			this.txtBoxDescription = new System.Windows.Forms.TextBox();
			this.buttonRS = new System.Windows.Forms.Button();
			this.cboTimeToAlarm = new System.Windows.Forms.ComboBox();
			this.btnMap = new System.Windows.Forms.Button();
			this.tabPageRecurrence = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.cboBoxPeriod = new System.Windows.Forms.ComboBox();
			this.lblPeriod = new System.Windows.Forms.Label();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.lblStart = new System.Windows.Forms.Label();
			this.lblEnd = new System.Windows.Forms.Label();
			this.dtPickerStart = new System.Windows.Forms.DateTimePicker();
			this.rdoBtnNever = new System.Windows.Forms.RadioButton();
			this.dtPickerEnd = new System.Windows.Forms.DateTimePicker();
			this.rdoBtnUntil = new System.Windows.Forms.RadioButton();
			this.lblRange = new System.Windows.Forms.Label();
			this.lblRule = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.objPageYearly = new PageYearly();
			this.objPageMonthly = new PageMonthly();
			this.objPageWeekly = new PageWeekly();
			this.objPageDaily = new PageDaily();
			this.objPageNone = new PageNone();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.openFileCategoryDialog = new System.Windows.Forms.OpenFileDialog();
			this.tabControl1.SuspendLayout();
			this.tabPageEvent.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tabPageRecurrence.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageEvent);
			this.tabControl1.Controls.Add(this.tabPageRecurrence);
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(4);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(717, 674);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPageEvent
			// 
			this.tabPageEvent.Controls.Add(this.tableLayoutPanel1);
			this.tabPageEvent.Location = new System.Drawing.Point(4, 32);
			this.tabPageEvent.Margin = new System.Windows.Forms.Padding(4);
			this.tabPageEvent.Name = "tabPageEvent";
			this.tabPageEvent.Padding = new System.Windows.Forms.Padding(4);
			this.tabPageEvent.Size = new System.Drawing.Size(709, 638);
			this.tabPageEvent.TabIndex = 0;
			this.tabPageEvent.Text = "Event";
			this.tabPageEvent.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 9;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 118F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 216F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 176F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
			this.tableLayoutPanel1.Controls.Add(this.linkLabel1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.dtPickerToTime, 2, 4);
			this.tableLayoutPanel1.Controls.Add(this.lblCalendar, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.cboBoxAlarm, 1, 9);
			this.tableLayoutPanel1.Controls.Add(this.dtPickerFromTime, 2, 3);
			this.tableLayoutPanel1.Controls.Add(this.lblAlarm, 0, 9);
			this.tableLayoutPanel1.Controls.Add(this.cboBoxCategory, 1, 8);
			this.tableLayoutPanel1.Controls.Add(this.cboBoxCalendar, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblCategory, 0, 8);
			this.tableLayoutPanel1.Controls.Add(this.txtBoxSummary, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.txtBoxLocation, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.lblSummary, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.lblDescription, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.lblFrom, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.lblTo, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.lblLocation, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.dtPickerFromDate, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.dtPickerToDate, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.lblTimeToAlarm, 2, 9);
			this.tableLayoutPanel1.Controls.Add(this.ckBoxAllDay, 4, 3);
			this.tableLayoutPanel1.Controls.Add(this.txtBoxDescription, 1, 6);
			this.tableLayoutPanel1.Controls.Add(this.buttonRS, 7, 9);
			this.tableLayoutPanel1.Controls.Add(this.cboTimeToAlarm, 3, 9);
			this.tableLayoutPanel1.Controls.Add(this.btnMap, 4, 5);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 4);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 10;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 222F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(696, 626);
			this.tableLayoutPanel1.TabIndex = 24;
			// 
			// linkLabel1
			// 
			this.linkLabel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.linkLabel1.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.linkLabel1, 8);
			this.linkLabel1.Enabled = false;
			this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkLabel1.Location = new System.Drawing.Point(4, 7);
			this.linkLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(487, 23);
			this.linkLabel1.TabIndex = 0;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Local calendar is selected. Event will not sync with Google.";
			// 
			// dtPickerToTime
			// 
			this.dtPickerToTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.tableLayoutPanel1.SetColumnSpan(this.dtPickerToTime, 2);
			this.dtPickerToTime.CustomFormat = null;
			this.dtPickerToTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtPickerToTime.Location = new System.Drawing.Point(338, 188);
			this.dtPickerToTime.Margin = new System.Windows.Forms.Padding(4);
			this.dtPickerToTime.Name = "dtPickerToTime";
			this.dtPickerToTime.ShowUpDown = true;
			this.dtPickerToTime.Size = new System.Drawing.Size(204, 29);
			this.dtPickerToTime.TabIndex = 10;
			this.dtPickerToTime.Value = new System.DateTime(2010, 5, 21, 14, 35, 27, 872);
			// 
			// lblCalendar
			// 
			this.lblCalendar.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblCalendar.AutoSize = true;
			this.lblCalendar.Location = new System.Drawing.Point(4, 51);
			this.lblCalendar.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblCalendar.Name = "lblCalendar";
			this.lblCalendar.Size = new System.Drawing.Size(81, 23);
			this.lblCalendar.TabIndex = 1;
			this.lblCalendar.Text = "Calendar";
			// 
			// cboBoxAlarm
			// 
			this.cboBoxAlarm.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.cboBoxAlarm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBoxAlarm.FormattingEnabled = true;
			this.cboBoxAlarm.Location = new System.Drawing.Point(122, 588);
			this.cboBoxAlarm.Margin = new System.Windows.Forms.Padding(4);
			this.cboBoxAlarm.Name = "cboBoxAlarm";
			this.cboBoxAlarm.Size = new System.Drawing.Size(204, 31);
			this.cboBoxAlarm.TabIndex = 19;
			this.cboBoxAlarm.SelectedIndexChanged += new System.EventHandler(this.cboBoxAlarm_SelectedIndexChanged);
			// 
			// dtPickerFromTime
			// 
			this.dtPickerFromTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.tableLayoutPanel1.SetColumnSpan(this.dtPickerFromTime, 2);
			this.dtPickerFromTime.CustomFormat = null;
			this.dtPickerFromTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtPickerFromTime.Location = new System.Drawing.Point(338, 142);
			this.dtPickerFromTime.Margin = new System.Windows.Forms.Padding(4);
			this.dtPickerFromTime.Name = "dtPickerFromTime";
			this.dtPickerFromTime.ShowUpDown = true;
			this.dtPickerFromTime.Size = new System.Drawing.Size(204, 29);
			this.dtPickerFromTime.TabIndex = 7;
			this.dtPickerFromTime.Value = new System.DateTime(2010, 5, 21, 14, 35, 27, 878);
			this.dtPickerFromTime.ValueChanged += new System.EventHandler(this.dtPickerFromTime_ValueChanged);
			// 
			// lblAlarm
			// 
			this.lblAlarm.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblAlarm.AutoSize = true;
			this.lblAlarm.Location = new System.Drawing.Point(4, 592);
			this.lblAlarm.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblAlarm.Name = "lblAlarm";
			this.lblAlarm.Size = new System.Drawing.Size(58, 23);
			this.lblAlarm.TabIndex = 18;
			this.lblAlarm.Text = "Alarm";
			// 
			// cboBoxCategory
			// 
			this.cboBoxCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this.cboBoxCategory, 7);
			this.cboBoxCategory.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cboBoxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBoxCategory.FormattingEnabled = true;
			this.cboBoxCategory.Location = new System.Drawing.Point(122, 544);
			this.cboBoxCategory.Margin = new System.Windows.Forms.Padding(4);
			this.cboBoxCategory.Name = "cboBoxCategory";
			this.cboBoxCategory.Size = new System.Drawing.Size(564, 30);
			this.cboBoxCategory.TabIndex = 17;
			// 
			// cboBoxCalendar
			// 
			this.cboBoxCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this.cboBoxCalendar, 7);
			this.cboBoxCalendar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBoxCalendar.FormattingEnabled = true;
			this.cboBoxCalendar.Location = new System.Drawing.Point(122, 47);
			this.cboBoxCalendar.Margin = new System.Windows.Forms.Padding(4);
			this.cboBoxCalendar.Name = "cboBoxCalendar";
			this.cboBoxCalendar.Size = new System.Drawing.Size(564, 31);
			this.cboBoxCalendar.TabIndex = 2;
			this.cboBoxCalendar.SelectedIndexChanged += new System.EventHandler(this.cboBoxCalendar_SelectedIndexChanged);
			// 
			// lblCategory
			// 
			this.lblCategory.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblCategory.AutoSize = true;
			this.lblCategory.Location = new System.Drawing.Point(4, 548);
			this.lblCategory.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblCategory.Name = "lblCategory";
			this.lblCategory.Size = new System.Drawing.Size(83, 23);
			this.lblCategory.TabIndex = 16;
			this.lblCategory.Text = "Category";
			// 
			// txtBoxSummary
			// 
			this.txtBoxSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this.txtBoxSummary, 7);
			this.txtBoxSummary.Location = new System.Drawing.Point(122, 96);
			this.txtBoxSummary.Margin = new System.Windows.Forms.Padding(4);
			this.txtBoxSummary.Name = "txtBoxSummary";
			this.txtBoxSummary.Size = new System.Drawing.Size(564, 29);
			this.txtBoxSummary.TabIndex = 4;
			// 
			// txtBoxLocation
			// 
			this.txtBoxLocation.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.tableLayoutPanel1.SetColumnSpan(this.txtBoxLocation, 3);
			this.txtBoxLocation.Location = new System.Drawing.Point(122, 233);
			this.txtBoxLocation.Margin = new System.Windows.Forms.Padding(4);
			this.txtBoxLocation.Name = "txtBoxLocation";
			this.txtBoxLocation.Size = new System.Drawing.Size(420, 29);
			this.txtBoxLocation.TabIndex = 13;
			// 
			// lblSummary
			// 
			this.lblSummary.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblSummary.AutoSize = true;
			this.lblSummary.Location = new System.Drawing.Point(4, 99);
			this.lblSummary.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblSummary.Name = "lblSummary";
			this.lblSummary.Size = new System.Drawing.Size(86, 23);
			this.lblSummary.TabIndex = 3;
			this.lblSummary.Text = "Summary";
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new System.Drawing.Point(4, 281);
			this.lblDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(104, 23);
			this.lblDescription.TabIndex = 14;
			this.lblDescription.Text = "Description";
			// 
			// lblFrom
			// 
			this.lblFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblFrom.AutoSize = true;
			this.lblFrom.Location = new System.Drawing.Point(4, 145);
			this.lblFrom.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblFrom.Name = "lblFrom";
			this.lblFrom.Size = new System.Drawing.Size(52, 23);
			this.lblFrom.TabIndex = 5;
			this.lblFrom.Text = "From";
			// 
			// lblTo
			// 
			this.lblTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblTo.AutoSize = true;
			this.lblTo.Location = new System.Drawing.Point(4, 191);
			this.lblTo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(31, 23);
			this.lblTo.TabIndex = 8;
			this.lblTo.Text = "To";
			// 
			// lblLocation
			// 
			this.lblLocation.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblLocation.AutoSize = true;
			this.lblLocation.Location = new System.Drawing.Point(4, 236);
			this.lblLocation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(80, 23);
			this.lblLocation.TabIndex = 12;
			this.lblLocation.Text = "Location";
			// 
			// dtPickerFromDate
			// 
			this.dtPickerFromDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.dtPickerFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtPickerFromDate.Location = new System.Drawing.Point(122, 142);
			this.dtPickerFromDate.Margin = new System.Windows.Forms.Padding(4);
			this.dtPickerFromDate.Name = "dtPickerFromDate";
			this.dtPickerFromDate.Size = new System.Drawing.Size(204, 29);
			this.dtPickerFromDate.TabIndex = 6;
			this.dtPickerFromDate.ValueChanged += new System.EventHandler(this.dtPickerFromDate_ValueChanged);
			// 
			// dtPickerToDate
			// 
			this.dtPickerToDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.dtPickerToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtPickerToDate.Location = new System.Drawing.Point(122, 188);
			this.dtPickerToDate.Margin = new System.Windows.Forms.Padding(4);
			this.dtPickerToDate.Name = "dtPickerToDate";
			this.dtPickerToDate.Size = new System.Drawing.Size(204, 29);
			this.dtPickerToDate.TabIndex = 9;
			// 
			// lblTimeToAlarm
			// 
			this.lblTimeToAlarm.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lblTimeToAlarm.AutoSize = true;
			this.lblTimeToAlarm.Location = new System.Drawing.Point(383, 592);
			this.lblTimeToAlarm.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTimeToAlarm.Name = "lblTimeToAlarm";
			this.lblTimeToAlarm.Size = new System.Drawing.Size(123, 23);
			this.lblTimeToAlarm.TabIndex = 20;
			this.lblTimeToAlarm.Text = "Time to alarm";
			// 
			// ckBoxAllDay
			// 
			this.ckBoxAllDay.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.ckBoxAllDay.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.ckBoxAllDay, 4);
			this.ckBoxAllDay.Location = new System.Drawing.Point(554, 143);
			this.ckBoxAllDay.Margin = new System.Windows.Forms.Padding(4);
			this.ckBoxAllDay.Name = "ckBoxAllDay";
			this.ckBoxAllDay.Size = new System.Drawing.Size(94, 27);
			this.ckBoxAllDay.TabIndex = 11;
			this.ckBoxAllDay.Text = "All Day";
			this.ckBoxAllDay.UseVisualStyleBackColor = true;
			this.ckBoxAllDay.CheckedChanged += new System.EventHandler(this.ckBoxAllDay_CheckedChanged);
			// 
			// txtBoxDescription
			// 
			this.txtBoxDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tableLayoutPanel1.SetColumnSpan(this.txtBoxDescription, 7);
			this.txtBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtBoxDescription.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtBoxDescription.Location = new System.Drawing.Point(122, 274);
			this.txtBoxDescription.Margin = new System.Windows.Forms.Padding(4);
			this.txtBoxDescription.Multiline = true;
			this.txtBoxDescription.Name = "txtBoxDescription";
			this.tableLayoutPanel1.SetRowSpan(this.txtBoxDescription, 2);
			this.txtBoxDescription.Size = new System.Drawing.Size(564, 259);
			this.txtBoxDescription.TabIndex = 15;
			this.txtBoxDescription.TextChanged += new System.EventHandler(this.txtBoxDescription_TextChanged);
			// 
			// buttonRS
			// 
			this.buttonRS.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.buttonRS.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonRS.BackgroundImage")));
			this.buttonRS.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.buttonRS.Location = new System.Drawing.Point(648, 587);
			this.buttonRS.Margin = new System.Windows.Forms.Padding(8, 4, 4, 4);
			this.buttonRS.Name = "buttonRS";
			this.buttonRS.Size = new System.Drawing.Size(38, 34);
			this.buttonRS.TabIndex = 22;
			this.buttonRS.UseVisualStyleBackColor = true;
			this.buttonRS.Click += new System.EventHandler(this.buttonRS_Click);
			// 
			// cboTimeToAlarm
			// 
			this.cboTimeToAlarm.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.tableLayoutPanel1.SetColumnSpan(this.cboTimeToAlarm, 4);
			this.cboTimeToAlarm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTimeToAlarm.Enabled = false;
			this.cboTimeToAlarm.FormattingEnabled = true;
			this.cboTimeToAlarm.Location = new System.Drawing.Point(514, 588);
			this.cboTimeToAlarm.Margin = new System.Windows.Forms.Padding(4);
			this.cboTimeToAlarm.Name = "cboTimeToAlarm";
			this.cboTimeToAlarm.Size = new System.Drawing.Size(120, 31);
			this.cboTimeToAlarm.TabIndex = 21;
			// 
			// btnMap
			// 
			this.btnMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this.btnMap, 3);
			this.btnMap.Enabled = false;
			this.btnMap.Location = new System.Drawing.Point(553, 230);
			this.btnMap.Name = "btnMap";
			this.btnMap.Size = new System.Drawing.Size(84, 34);
			this.btnMap.TabIndex = 3;
			this.btnMap.Text = "地图";
			this.btnMap.UseVisualStyleBackColor = true;
			this.btnMap.Click += new System.EventHandler(this.btnMap_Click);
			// 
			// tabPageRecurrence
			// 
			this.tabPageRecurrence.Controls.Add(this.tableLayoutPanel4);
			this.tabPageRecurrence.Controls.Add(this.tableLayoutPanel2);
			this.tabPageRecurrence.Location = new System.Drawing.Point(4, 32);
			this.tabPageRecurrence.Margin = new System.Windows.Forms.Padding(4);
			this.tabPageRecurrence.Name = "tabPageRecurrence";
			this.tabPageRecurrence.Padding = new System.Windows.Forms.Padding(4);
			this.tabPageRecurrence.Size = new System.Drawing.Size(709, 638);
			this.tabPageRecurrence.TabIndex = 1;
			this.tabPageRecurrence.Text = "Recurrence";
			this.tabPageRecurrence.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.ColumnCount = 3;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 627F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanel4.Controls.Add(this.cboBoxPeriod, 1, 0);
			this.tableLayoutPanel4.Controls.Add(this.lblPeriod, 0, 0);
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel4.Location = new System.Drawing.Point(4, 4);
			this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(4);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 1;
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.Size = new System.Drawing.Size(701, 82);
			this.tableLayoutPanel4.TabIndex = 18;
			// 
			// cboBoxPeriod
			// 
			this.cboBoxPeriod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cboBoxPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBoxPeriod.FormattingEnabled = true;
			this.cboBoxPeriod.Location = new System.Drawing.Point(68, 25);
			this.cboBoxPeriod.Margin = new System.Windows.Forms.Padding(4);
			this.cboBoxPeriod.Name = "cboBoxPeriod";
			this.cboBoxPeriod.Size = new System.Drawing.Size(619, 31);
			this.cboBoxPeriod.TabIndex = 1;
			this.cboBoxPeriod.SelectedIndexChanged += new System.EventHandler(this.cboBoxPeriod_SelectedIndexChanged);
			// 
			// lblPeriod
			// 
			this.lblPeriod.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblPeriod.AutoSize = true;
			this.lblPeriod.Font = new System.Drawing.Font("微软雅黑", 8.25F);
			this.lblPeriod.Location = new System.Drawing.Point(4, 18);
			this.lblPeriod.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblPeriod.Name = "lblPeriod";
			this.lblPeriod.Size = new System.Drawing.Size(52, 46);
			this.lblPeriod.TabIndex = 0;
			this.lblPeriod.Text = "Period";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 627F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel2.Controls.Add(this.groupBox2, 0, 3);
			this.tableLayoutPanel2.Controls.Add(this.lblRange, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.lblRule, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 1);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(4, 78);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(4);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 4;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 260F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(701, 552);
			this.tableLayoutPanel2.TabIndex = 17;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel2.SetColumnSpan(this.groupBox2, 2);
			this.groupBox2.Controls.Add(this.tableLayoutPanel3);
			this.groupBox2.Location = new System.Drawing.Point(4, 381);
			this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox2.Size = new System.Drawing.Size(683, 146);
			this.groupBox2.TabIndex = 16;
			this.groupBox2.TabStop = false;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 6;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel3.Controls.Add(this.lblStart, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.lblEnd, 3, 0);
			this.tableLayoutPanel3.Controls.Add(this.dtPickerStart, 2, 0);
			this.tableLayoutPanel3.Controls.Add(this.rdoBtnNever, 4, 0);
			this.tableLayoutPanel3.Controls.Add(this.dtPickerEnd, 5, 1);
			this.tableLayoutPanel3.Controls.Add(this.rdoBtnUntil, 4, 1);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(4, 26);
			this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(4);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 3;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(675, 116);
			this.tableLayoutPanel3.TabIndex = 10;
			// 
			// lblStart
			// 
			this.lblStart.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblStart.AutoSize = true;
			this.lblStart.Font = new System.Drawing.Font("微软雅黑", 8.25F);
			this.lblStart.Location = new System.Drawing.Point(34, 11);
			this.lblStart.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblStart.Name = "lblStart";
			this.lblStart.Size = new System.Drawing.Size(51, 23);
			this.lblStart.TabIndex = 4;
			this.lblStart.Text = "Start:";
			// 
			// lblEnd
			// 
			this.lblEnd.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblEnd.AutoSize = true;
			this.lblEnd.Font = new System.Drawing.Font("微软雅黑", 8.25F);
			this.lblEnd.Location = new System.Drawing.Point(305, 11);
			this.lblEnd.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblEnd.Name = "lblEnd";
			this.lblEnd.Size = new System.Drawing.Size(44, 23);
			this.lblEnd.TabIndex = 6;
			this.lblEnd.Text = "End:";
			// 
			// dtPickerStart
			// 
			this.dtPickerStart.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.dtPickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtPickerStart.Location = new System.Drawing.Point(93, 8);
			this.dtPickerStart.Margin = new System.Windows.Forms.Padding(4);
			this.dtPickerStart.Name = "dtPickerStart";
			this.dtPickerStart.Size = new System.Drawing.Size(204, 29);
			this.dtPickerStart.TabIndex = 5;
			this.dtPickerStart.ValueChanged += new System.EventHandler(this.dtPickerStart_ValueChanged);
			// 
			// rdoBtnNever
			// 
			this.rdoBtnNever.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rdoBtnNever.AutoSize = true;
			this.rdoBtnNever.Checked = true;
			this.rdoBtnNever.Location = new System.Drawing.Point(357, 9);
			this.rdoBtnNever.Margin = new System.Windows.Forms.Padding(4);
			this.rdoBtnNever.Name = "rdoBtnNever";
			this.rdoBtnNever.Size = new System.Drawing.Size(84, 27);
			this.rdoBtnNever.TabIndex = 7;
			this.rdoBtnNever.TabStop = true;
			this.rdoBtnNever.Text = "Never";
			this.rdoBtnNever.UseVisualStyleBackColor = true;
			this.rdoBtnNever.CheckedChanged += new System.EventHandler(this.rdoBtnNever_CheckedChanged);
			// 
			// dtPickerEnd
			// 
			this.dtPickerEnd.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.dtPickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtPickerEnd.Location = new System.Drawing.Point(449, 53);
			this.dtPickerEnd.Margin = new System.Windows.Forms.Padding(4);
			this.dtPickerEnd.Name = "dtPickerEnd";
			this.dtPickerEnd.Size = new System.Drawing.Size(204, 29);
			this.dtPickerEnd.TabIndex = 9;
			this.dtPickerEnd.Visible = false;
			// 
			// rdoBtnUntil
			// 
			this.rdoBtnUntil.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.rdoBtnUntil.AutoSize = true;
			this.rdoBtnUntil.Location = new System.Drawing.Point(357, 54);
			this.rdoBtnUntil.Margin = new System.Windows.Forms.Padding(4);
			this.rdoBtnUntil.Name = "rdoBtnUntil";
			this.rdoBtnUntil.Size = new System.Drawing.Size(74, 27);
			this.rdoBtnUntil.TabIndex = 8;
			this.rdoBtnUntil.Text = "Until";
			this.rdoBtnUntil.UseVisualStyleBackColor = true;
			// 
			// lblRange
			// 
			this.lblRange.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblRange.AutoSize = true;
			this.lblRange.Font = new System.Drawing.Font("微软雅黑", 8.25F);
			this.lblRange.Location = new System.Drawing.Point(4, 308);
			this.lblRange.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblRange.Name = "lblRange";
			this.lblRange.Size = new System.Drawing.Size(51, 46);
			this.lblRange.TabIndex = 3;
			this.lblRange.Text = "Range";
			// 
			// lblRule
			// 
			this.lblRule.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblRule.AutoSize = true;
			this.lblRule.Font = new System.Drawing.Font("微软雅黑", 8.25F);
			this.lblRule.Location = new System.Drawing.Point(4, 11);
			this.lblRule.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblRule.Name = "lblRule";
			this.lblRule.Size = new System.Drawing.Size(46, 23);
			this.lblRule.TabIndex = 2;
			this.lblRule.Text = "Rule";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel2.SetColumnSpan(this.groupBox1, 2);
			this.groupBox1.Controls.Add(this.objPageYearly);
			this.groupBox1.Controls.Add(this.objPageMonthly);
			this.groupBox1.Controls.Add(this.objPageWeekly);
			this.groupBox1.Controls.Add(this.objPageDaily);
			this.groupBox1.Controls.Add(this.objPageNone);
			this.groupBox1.Location = new System.Drawing.Point(4, 75);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox1.Size = new System.Drawing.Size(683, 201);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			// 
			// objPageYearly
			// 
			this.objPageYearly.AllowDrop = true;
			this.objPageYearly.Dock = System.Windows.Forms.DockStyle.Fill;
			this.objPageYearly.Font = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.objPageYearly.Location = new System.Drawing.Point(4, 26);
			this.objPageYearly.Margin = new System.Windows.Forms.Padding(4);
			this.objPageYearly.Name = "objPageYearly";
			this.objPageYearly.Size = new System.Drawing.Size(675, 171);
			this.objPageYearly.TabIndex = 4;
			// 
			// objPageMonthly
			// 
			this.objPageMonthly.Dock = System.Windows.Forms.DockStyle.Fill;
			this.objPageMonthly.Location = new System.Drawing.Point(4, 26);
			this.objPageMonthly.Margin = new System.Windows.Forms.Padding(4);
			this.objPageMonthly.Name = "objPageMonthly";
			this.objPageMonthly.Size = new System.Drawing.Size(675, 171);
			this.objPageMonthly.TabIndex = 3;
			// 
			// objPageWeekly
			// 
			this.objPageWeekly.Dock = System.Windows.Forms.DockStyle.Fill;
			this.objPageWeekly.Font = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.objPageWeekly.Location = new System.Drawing.Point(4, 26);
			this.objPageWeekly.Margin = new System.Windows.Forms.Padding(4);
			this.objPageWeekly.Name = "objPageWeekly";
			this.objPageWeekly.Size = new System.Drawing.Size(675, 171);
			this.objPageWeekly.TabIndex = 2;
			// 
			// objPageDaily
			// 
			this.objPageDaily.Dock = System.Windows.Forms.DockStyle.Fill;
			this.objPageDaily.Font = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.objPageDaily.Location = new System.Drawing.Point(4, 26);
			this.objPageDaily.Margin = new System.Windows.Forms.Padding(4);
			this.objPageDaily.Name = "objPageDaily";
			this.objPageDaily.Size = new System.Drawing.Size(675, 171);
			this.objPageDaily.TabIndex = 1;
			// 
			// objPageNone
			// 
			this.objPageNone.Dock = System.Windows.Forms.DockStyle.Fill;
			this.objPageNone.Location = new System.Drawing.Point(4, 26);
			this.objPageNone.Margin = new System.Windows.Forms.Padding(4);
			this.objPageNone.Name = "objPageNone";
			this.objPageNone.Size = new System.Drawing.Size(675, 171);
			this.objPageNone.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(462, 682);
			this.btnOk.Margin = new System.Windows.Forms.Padding(4);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(112, 34);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(584, 682);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(112, 34);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// openFileCategoryDialog
			// 
			this.openFileCategoryDialog.Filter = "Icon files|*.png;*.ico;*.jpg";
			// 
			// FormEventEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(714, 735);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tabControl1);
			this.Font = new System.Drawing.Font("微软雅黑", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEventEdit";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Event";
			this.Load += new System.EventHandler(this.FormEventEdit_Load);
			this.Shown += new System.EventHandler(this.FormEventEdit_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormEventEdit_KeyDown);
			this.tabControl1.ResumeLayout(false);
			this.tabPageEvent.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tabPageRecurrence.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageEvent;
		private System.Windows.Forms.TabPage tabPageRecurrence;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.CheckBox ckBoxAllDay;
		private System.Windows.Forms.DateTimePicker dtPickerToDate;
		private System.Windows.Forms.DateTimePicker dtPickerFromDate;
		private System.Windows.Forms.TextBox txtBoxSummary;
		private System.Windows.Forms.ComboBox cboBoxCalendar;
		private System.Windows.Forms.Label lblAlarm;
		private System.Windows.Forms.Label lblCategory;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.Label lblTo;
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.Label lblSummary;
		private System.Windows.Forms.Label lblCalendar;
		private System.Windows.Forms.ComboBox cboTimeToAlarm;
		private System.Windows.Forms.Label lblTimeToAlarm;
		private System.Windows.Forms.ComboBox cboBoxAlarm;
		private System.Windows.Forms.ComboBox cboBoxCategory;
		private System.Windows.Forms.TextBox txtBoxLocation;
		private System.Windows.Forms.RadioButton rdoBtnUntil;
		private System.Windows.Forms.RadioButton rdoBtnNever;
		private System.Windows.Forms.Label lblEnd;
		private System.Windows.Forms.DateTimePicker dtPickerStart;
		private System.Windows.Forms.Label lblStart;
		private System.Windows.Forms.Label lblRange;
		private System.Windows.Forms.Label lblRule;
		private System.Windows.Forms.DateTimePicker dtPickerEnd;
		private System.Windows.Forms.GroupBox groupBox1;
		private DesktopiCalendar.Control.NullableDateTimePicker dtPickerFromTime;
		private DesktopiCalendar.Control.NullableDateTimePicker dtPickerToTime;
		private PageNone objPageNone;
		private PageYearly objPageYearly;
		private PageMonthly objPageMonthly;
		private PageWeekly objPageWeekly;
		private PageDaily objPageDaily;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.ComboBox cboBoxPeriod;
		private System.Windows.Forms.Label lblPeriod;
		private System.Windows.Forms.TextBox txtBoxDescription;
		private System.Windows.Forms.Button buttonRS;
		private System.Windows.Forms.OpenFileDialog openFileCategoryDialog;
		private System.Windows.Forms.Button btnMap;
	}
}

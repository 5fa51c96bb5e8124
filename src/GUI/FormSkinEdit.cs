/*
 * Runs a tabbed dialog that edits a skin's appearance section by section: single-row calendar,
 * multi-row calendar, events, to-dos, weather, motto and sidebar. On load, each section of the
 * Skin object is wrapped in editor objects. Choosing an entry in a tab's list box puts that
 * editor's property list in the grid and draws a preview. Edit notifications arrive through the
 * public ...AttrChanged methods, which redraw the preview, mark the section changed and enable
 * Apply. OK and Apply rebuild only the changed sections, first copying chosen images into the skin
 * folder, then pass them to Skin.StoreSkinSettings and raise a refresh.
 */
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;

namespace DesktopiCalendar.GUI
{
	/// <summary>
	/// Keeps one group of editor objects and one changed flag per tab. The flags decide which
	/// sections OK and Apply rebuild and store. StrSkinPath is the folder that every relative image
	/// name is resolved against.
	/// </summary>
	public class FormSkinEdit : Form
	{
		/// <summary>
		/// Editor for the sidebar section: background colour, dividing-line colour and width. Every
		/// setter stores the value and then reports the change to the owning form, so the preview
		/// and the Apply button follow each edit.
		/// </summary>
		private class CustomerGeneral : CustomerParent
		{
			private Color bkgdcolor;

			private Color linecolor;

			/// <summary>
			/// Width is kept as an int here and written back unchanged by GetGeneralAttr.
			/// </summary>
			private int width;

			[Category("Properties")]
			public Color Background
			{
				get
				{
					return this.bkgdcolor;
				}
				set
				{
					this.bkgdcolor = value;
					// The value is stored before the notification because GeneralAttrChanged
					// redraws the preview by reading Background and Lines back from this object.
					this.Changed();
				}
			}

			[Category("Properties")]
			public Color Lines
			{
				get
				{
					return this.linecolor;
				}
				set
				{
					this.linecolor = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			public int Width
			{
				get
				{
					return this.width;
				}
				set
				{
					this.width = value;
					this.Changed();
				}
			}

			/// <summary>
			/// Copies the sidebar values from the skin's GeneralForm at construction. Later edits
			/// change only this object, never the GeneralForm it was read from.
			/// </summary>
			public CustomerGeneral(FormSkinEdit objForm, GeneralForm general)
			{
				this.objForm = objForm;
				this.bkgdcolor = general.BackgroundColor();
				this.linecolor = general.LinesColor();
				this.width = general.Width;
			}

			/// <summary>
			/// Builds the list the sidebar grid shows. Each entry holds the value current at call
			/// time and a delegate that writes a new value back through the matching property, so
			/// grid edits run the setter and its notification. Because the values are snapshots,
			/// the form calls this again each time it fills the grid.
			/// </summary>
			public MyProperties GetProperties()
			{
				MyProperties myProperties = new MyProperties();
				// The delegate casts to int, so the grid must hand back an int for this entry; any
				// other boxed type would throw an invalid cast.
				MyProperty myProperty = new MyProperty(this.Width, delegate(object value)
				{
					this.Width = (int)value;
				});
				// Category and Name are the labels the grid shows. All entries in this list share
				// one category.
				myProperty.Category = "属性";
				myProperty.Name = "宽度";
				myProperties.Add(myProperty);
				myProperty = new MyProperty(this.Background, delegate(object value)
				{
					this.Background = (Color)value;
				});
				myProperty.Category = "属性";
				myProperty.Name = "背景颜色";
				myProperties.Add(myProperty);
				myProperty = new MyProperty(this.Lines, delegate(object value)
				{
					this.Lines = (Color)value;
				});
				myProperty.Category = "属性";
				myProperty.Name = "分割线颜色";
				myProperties.Add(myProperty);
				return myProperties;
			}

			/// <summary>
			/// Reports the edit as the Basic sidebar property, the only value GeneralPropertyType
			/// has.
			/// </summary>
			private void Changed()
			{
				this.objForm.GeneralAttrChanged(FormSkinEdit.GeneralPropertyType.Basic);
			}
		}

		/// <summary>
		/// Editor for the motto section: box width and height, font, text colour and shadow flag.
		/// Like CustomerGeneral, each setter stores the value and then calls back into the form so
		/// the preview is redrawn.
		/// </summary>
		private class CustomerMotto : CustomerParent
		{
			private int backgrd_width;

			private int backgrd_height;

			private Font font;

			private Color color;

			private bool shadow;

			[Category("Properties")]
			public int Width
			{
				get
				{
					return this.backgrd_width;
				}
				set
				{
					this.backgrd_width = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			public int Height
			{
				get
				{
					return this.backgrd_height;
				}
				set
				{
					this.backgrd_height = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			public Font Font
			{
				get
				{
					return this.font;
				}
				set
				{
					this.font = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			public Color Color
			{
				get
				{
					return this.color;
				}
				set
				{
					this.color = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			public bool Shadow
			{
				get
				{
					return this.shadow;
				}
				set
				{
					this.shadow = value;
					this.Changed();
				}
			}

			public CustomerMotto(FormSkinEdit objForm, MottoForm motto)
			{
				this.objForm = objForm;
				this.backgrd_width = motto.Width;
				this.backgrd_height = motto.Height;
				// Turns the skin's stored font description into a System.Drawing.Font. The stored
				// style number is cast straight to FontStyle, so it must hold FontStyle flag bits
				// (Bold = 1, Italic = 2, so 3 means bold italic).
				this.font = new Font(motto.Font.FontName, (float)motto.Font.Size, (FontStyle)motto.Font.Style);
				// The colour and shadow are kept apart from the Font object because
				// System.Drawing.Font carries neither.
				this.color = motto.Font.ToRGBColor();
				this.shadow = motto.Font.Shadow;
			}

			/// <summary>
			/// Five entries are returned, in the order width, height, font, shadow, colour. Each
			/// setter delegate routes through the property, so every grid edit ends in
			/// MottoAttrChanged.
			/// </summary>
			public MyProperties GetProperties()
			{
				MyProperties myProperties = new MyProperties();
				MyProperty myProperty = new MyProperty(this.Width, delegate(object value)
				{
					this.Width = (int)value;
				});
				myProperty.Category = "属性";
				myProperty.Name = "宽度";
				myProperties.Add(myProperty);
				myProperty = new MyProperty(this.Height, delegate(object value)
				{
					this.Height = (int)value;
				});
				myProperty.Category = "属性";
				myProperty.Name = "高度";
				myProperties.Add(myProperty);
				myProperty = new MyProperty(this.Font, delegate(object value)
				{
					this.Font = (Font)value;
				});
				myProperty.Category = "属性";
				myProperty.Name = "字体";
				myProperties.Add(myProperty);
				myProperty = new MyProperty(this.Shadow, delegate(object value)
				{
					this.Shadow = (bool)value;
				});
				myProperty.Category = "属性";
				myProperty.Name = "字体阴影";
				myProperties.Add(myProperty);
				myProperty = new MyProperty(this.Color, delegate(object value)
				{
					this.Color = (Color)value;
				});
				myProperty.Category = "属性";
				myProperty.Name = "字体颜色";
				myProperties.Add(myProperty);
				return myProperties;
			}

			/// <summary>
			/// Every motto edit is reported as the single Basic property, which redraws the one
			/// motto preview.
			/// </summary>
			private void Changed()
			{
				this.objForm.MottoAttrChanged(FormSkinEdit.MottoPropertyType.Basic);
			}
		}

		private class CustomerPreBtnT : CustomerParent
		{
			private string preButton_picName;

			private string preButtonD_picName;

			private double preButton_width;

			private double preButton_height;

			/// <summary>
			/// Marks the image name for editing with ImgCustomFileNameEditor when this object
			/// itself is shown in a property grid.
			/// </summary>
			[Editor(typeof(ImgCustomFileNameEditor), typeof(UITypeEditor))]
			[Category("Properties")]
			public string Enabled
			{
				get
				{
					return this.preButton_picName;
				}
				set
				{
					this.preButton_picName = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			[Editor(typeof(ImgCustomFileNameEditor), typeof(UITypeEditor))]

			public string Disabled
			{
				get
				{
					return this.preButtonD_picName;
				}
				set
				{
					this.preButtonD_picName = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			public double Width
			{
				get
				{
					return this.preButton_width;
				}
				set
				{
					this.preButton_width = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			public double Height
			{
				get
				{
					return this.preButton_height;
				}
				set
				{
					this.preButton_height = value;
					this.Changed();
				}
			}

			/// <summary>
			/// Takes both image names and the size from the button. Width and Height are doubles to
			/// match NpButton.
			/// </summary>
			public CustomerPreBtnT(FormSkinEdit objForm, NpButton objPreBtn)
			{
				this.objForm = objForm;
				this.preButton_picName = objPreBtn.Img;
				this.preButtonD_picName = objPreBtn.ImgD;
				this.preButton_width = objPreBtn.Width;
				this.preButton_height = objPreBtn.Height;
			}

			private void Changed()
			{
			}

			/// <summary>
			/// Forwards a to-do change of the given kind to the form, which redraws the to-do
			/// preview and enables Apply.
			/// </summary>
			private void Changed(FormSkinEdit.TodoPropertyType type)
			{
				this.objForm.TodoAttrChanged(type);
			}
		}

		/// <summary>
		/// Same shape as CustomerPreBtnT, but for the to-do next button. GetTodoAttr copies its two
		/// images and writes them to ObjNxtBtn.
		/// </summary>
		private class CustomerNxtBtnT : CustomerParent
		{
			private string nxtButton_picName;

			private string nxtButtonD_picName;

			private double nxtButton_width;

			private double nxtButton_height;

			[Editor(typeof(ImgCustomFileNameEditor), typeof(UITypeEditor))]
			[Category("Properties")]

			public string Enabled
			{
				get
				{
					return this.nxtButton_picName;
				}
				set
				{
					this.nxtButton_picName = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			[Editor(typeof(ImgCustomFileNameEditor), typeof(UITypeEditor))]
			public string Disabled
			{
				get
				{
					return this.nxtButtonD_picName;
				}
				set
				{
					this.nxtButtonD_picName = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			public double Width
			{
				get
				{
					return this.nxtButton_width;
				}
				set
				{
					this.nxtButton_width = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			public double Height
			{
				get
				{
					return this.nxtButton_height;
				}
				set
				{
					this.nxtButton_height = value;
					this.Changed();
				}
			}

			/// <summary>
			/// Copies the next button's enabled and disabled image names and its size.
			/// </summary>
			public CustomerNxtBtnT(FormSkinEdit objForm, NpButton objNxtBtn)
			{
				this.objForm = objForm;
				this.nxtButton_picName = objNxtBtn.Img;
				this.nxtButtonD_picName = objNxtBtn.ImgD;
				this.nxtButton_width = objNxtBtn.Width;
				this.nxtButton_height = objNxtBtn.Height;
			}

			private void Changed()
			{
			}

			private void Changed(FormSkinEdit.TodoPropertyType type)
			{
				this.objForm.TodoAttrChanged(type);
			}
		}

		/// <summary>
		/// Editor for an add button's image and size. One instance is used for the event tab and
		/// one for the to-do tab; the style string passed in tells them apart.
		/// </summary>
		private class CustomerAddBtn : CustomerParent
		{
			private string button_picName;

			private double button_width;

			private double button_height;

			[Category("Properties")]
			[Editor(typeof(ImgCustomFileNameEditor), typeof(UITypeEditor))]
			public string AddButton
			{
				get
				{
					return this.button_picName;
				}
				set
				{
					this.button_picName = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			public double Width
			{
				get
				{
					return this.button_width;
				}
				set
				{
					this.button_width = value;
					this.Changed();
				}
			}

			[Category("Properties")]
			public double Height
			{
				get
				{
					return this.button_height;
				}
				set
				{
					this.button_height = value;
					this.Changed();
				}
			}

			public CustomerAddBtn(FormSkinEdit objForm, NpButton objBtn, string style)
			{
				this.objForm = objForm;
				this.style = style;
				this.button_picName = objBtn.Img;
				this.button_width = objBtn.Width;
				this.button_height = objBtn.Height;
			}

			/// <summary>
			/// Builds the grid entries for width, height and picture. Width and Height are doubles,
			/// so their setter delegates cast the grid value to double.
			/// </summary>
			public MyProperties GetProperties()
			{
				MyProperties myProperties = new MyProperties();
				MyProperty myProperty = new MyProperty(this.Width, delegate(object value)
				{
					this.Width = (double)value;
				});
				myProperty.Category = "属性";
				myProperty.Name = "宽度";
				myProperties.Add(myProperty);
				myProperty = new MyProperty(this.Height, delegate(object value)
				{
					this.Height = (double)value;
				});
				myProperty.Category = "属性";
				myProperty.Name = "高度";
				myProperties.Add(myProperty);
				myProperty = new MyProperty(this.AddButton, delegate(object value)
				{
				});
				myProperty.Category = "属性";
				myProperty.Name = "图片";
				myProperties.Add(myProperty);
				return myProperties;
			}

			private void Changed()
			{
			}
		}

		/// <summary>
		/// Each value's number equals the position of its entry in lstBoxCalendar as filled by
		/// InitUIString (Year 0 … Day 3). The list index is cast straight to this enum, so the two
		/// orders must stay in step.
		/// </summary>
		public enum CalendarPropertyType
		{
			Year,
			Month,
			DayOfTheWeek,
			Day
		}

		/// <summary>
		/// Matches the order of lstBoxEvent items: header 0, text 1, text date 2.
		/// </summary>
		public enum EventPropertyType
		{
			Header,
			Text,
			TextDate
		}

		/// <summary>
		/// The sidebar and motto list boxes hold a single entry, so index 0 maps to Basic. Index -1
		/// (no selection) matches nothing and is ignored by the display methods.
		/// </summary>
		public enum GeneralPropertyType
		{
			Basic
		}

		public enum MottoPropertyType
		{
			Basic
		}

		/// <summary>
		/// Matches lstBoxSingleRow, which lists the background first. Unlike the multi-row calendar
		/// enum, every later value is shifted by one.
		/// </summary>
		public enum SingleRowPropertyType
		{
			Background,
			Year,
			Month,
			DayOfTheWeek,
			Day
		}

		/// <summary>
		/// Matches the order of lstBoxTodo items, the same layout as the event tab.
		/// </summary>
		public enum TodoPropertyType
		{
			Header,
			Text,
			TextDate
		}

		/// <summary>
		/// Matches listBoxWeather's items: today's temperature 0, city 1, weekday name 2,
		/// temperature 3.
		/// </summary>
		public enum WeatherPropertyType
		{
			TodayTemperature,
			CityName,
			WeekdayName,
			Temperature
		}

		/// <summary>
		/// Set by CalendarAttrChanged and cleared by InitCalendarProperty. While false, OK and
		/// Apply skip rebuilding the multi-row calendar and pass null for it.
		/// </summary>
		private bool CalendarChanged;

		/// <summary>
		/// Editors for the multi-row calendar tab, all created together by InitCalendarProperty
		/// from the skin's CalendarForm.
		/// </summary>
		private CustomerDay customerDay;

		private CustomFont2 customDayOfWeek;

		private CustomerWeekNum customerWeekNum;

		private CustomerMonth customerMonth;

		private CustomerYear customerYear;

		private CustomerBackgrd customercBackgrd;

		private CustomerPreBtn customerPreBtn;

		private CustomerNxtBtn customerNxtBtn;

		private CustomerMenuBtn customerMenuBtn;

		private CustomerExitBtn customerExitBtn;

		private CustomerImage customerTodayImage;

		/// <summary>
		/// Changed flag and editors for the single-row calendar tab. They mirror the multi-row set
		/// but are built from the skin's single-row form.
		/// </summary>
		private bool SingleRowCalendarChanged;

		private CustomerDay singleRowDay;

		private CustomFont2 singleRowDayOfWeek;

		private CustomerWeekNum singleRowWeekNum;

		private CustomerMonth singleRowMonth;

		private CustomerYear singleRowYear;

		private CustomerBackgrd singleRowBackgrd;

		private CustomerPreBtn singleRowPreBtn;
		private CustomerNxtBtn singleRowNxtBtn;
		private CustomerMenuBtn singleRowMenuBtn;
		private CustomerExitBtn singleRowExitBtn;
		private CustomerImage singleRowTodayImage;
		/// <summary>
		/// OK and Apply raise the refresh only when this holds the current instance. Closing the
		/// form sets it back to null.
		/// </summary>
		public static FormSkinEdit staticForm;
		/// <summary>
		/// Always ends with a path separator, because image names are appended to it directly, for
		/// example StrSkinPath + "bg.png".
		/// </summary>
		public string StrSkinPath;
		private Setting objSetting;
		/// <summary>
		/// The skin being edited. buttonDefault_Click replaces it with a freshly reset default
		/// skin.
		/// </summary>
		private Skin objSkin;
		private IContainer components = null;
		private TabControl tabControl;
		private TabPage tabPageSingleRow;
		private TabPage tabPageCalendar;
		private TabPage tabPageEvent;
		private PictureBox picBoxCalender;
		private PropertyGrid propertyGridCalender;
		private PictureBox pictureBoxEvent;
		private Button btnApply;
		private Button btnCancel;
		private Button btnOk;
		private ListBox lstBoxSingleRow;
		private ListBox lstBoxCalendar;
		private ListBox lstBoxEvent;
		private ComboBox cboBoxEvent;
		private TabPage tabPageTodo;
		private ComboBox cboBoxTodo;
		private ListBox lstBoxTodo;
		private PictureBox pictureBoxTodo;
		private PropertyGrid propertyGridTodo;
		private Button buttonDefault;
		private PictureBox picBoxSingleRow;
		private PropertyGrid propertyGridSingleRow;
		private TableLayoutPanel tableLayoutPanel6;
		private TableLayoutPanel tableLayoutPanel1;
		private TableLayoutPanel tableLayoutPanel2;
		private PropertyGrid propertyGridEvent;
		private TableLayoutPanel tableLayoutPanel3;
		private TabPage tabPageWeather;
		private TableLayoutPanel tableLayoutPanel4;
		private ListBox listBoxWeather;
		private PictureBox pictureBoxWeather;
		private PropertyGrid propertyGridWeather;
		private Panel panel1;
		private Panel panel2;
		private TabPage tabPageMotto;
		private TableLayoutPanel tableLayoutPanel5;
		private ListBox listBoxMotto;
		private PictureBox pictureBoxMotto;
		private PropertyGrid propertyGridMotto;
		private TabPage tabPageGeneral;
		private TableLayoutPanel tableLayoutPanel7;
		private ListBox listBoxGeneral;
		private PictureBox pictureBoxGeneral;
		private PropertyGrid propertyGridGeneral;
		/// <summary>
		/// Changed flag and editors for the event tab. Text and picture header editors are both
		/// built from the same header object.
		/// </summary>
		private bool EventChanged;
		private CustomerTxtHeader customerTxtHeader;
		private CustomerPicHeader customerPicHeader;
		private CustomerBackgrd customereBackgrd;
		private CustomFont customerText;
		private CustomFont customerTextDate;
		private FormSkinEdit.CustomerAddBtn customerAddIconEvent;
		private CustomerMenuBtn customerMenuBtnEvent;
		private CustomerExitBtn customerExitBtnEvent;
		/// <summary>
		/// Changed flags and editors for the sidebar, motto, to-do and weather tabs, each reset to
		/// false by the matching Init... method.
		/// </summary>
		private bool GeneralChanged;
		private FormSkinEdit.CustomerGeneral customerGeneral;
		private bool MottoChanged;
		private FormSkinEdit.CustomerMotto customerMotto;
		private bool TodoChanged;
		private CustomerTxtHeader customerTxtHeaderTodo;
		private CustomerPicHeader customerPicHeaderTodo;
		private CustomerBackgrd customereBackgrdTodo;
		private CustomFont customerTextTodo;
		private CustomFont customerTextDateTodo;
		private FormSkinEdit.CustomerPreBtnT customerPreBtnt;
		private FormSkinEdit.CustomerNxtBtnT customerNxtBtnt;
		private FormSkinEdit.CustomerAddBtn customerAddIconTodo;
		private CustomerMenuBtn customerMenuBtnTodo;
		private CustomerExitBtn customerExitBtnTodo;
		private bool WeatherChanged;
		private CustomerBackgrd customerwBackgrd;
		private CustomFont temperatureFont;
		private CustomFont weekdayFont;
		private CustomFont cityNameFont;
		private CustomFont todayTemperatureFont;
		/// <summary>
		/// Weather-only editors: the vertical spacing value and today's icon size, both written
		/// back by GetWeatherAttr.
		/// </summary>
		private CustomerSpace verticalSpace;
		private CustomerSize todaySize;
		private CustomerMenuBtn customerMenuBtnWether;
		private CustomerExitBtn customerExitBtnWether;
		/// <summary>
		/// Creates a fresh editor for each part of the multi-row calendar, discarding any earlier
		/// edits, and clears the changed flag. It then selects the first list entry, which fills
		/// the grid and draws the preview through the list box's change handler.
		/// </summary>
		private void InitCalendarProperty(CalendarForm calendarForm)
		{
			SysLog.AddLog("Init calendar property");
			this.CalendarChanged = false;
			// The "calendar" tag passed to each editor distinguishes these from the single-row
			// editors, which are built from the same editor classes.
			this.customerDay = new CustomerDay(this, calendarForm.ObjDay, "calendar");
			this.customerDay.GetType().GetProperties();
			this.customDayOfWeek = new CustomFont2(this, calendarForm.ObjWeekDay, "calendar", calendarForm.ObjWeekDay.UseShort);
			this.customerWeekNum = new CustomerWeekNum(this, calendarForm.ObjWeekNumber, "calendar");
			this.customerMonth = new CustomerMonth(this, calendarForm.ObjMonth, "calendar");
			this.customerYear = new CustomerYear(this, calendarForm.ObjYear, "calendar");
			this.customercBackgrd = new CustomerBackgrd(this, calendarForm.ObjBackground, "calendar");
			this.customerPreBtn = new CustomerPreBtn(this, calendarForm.ObjPreBtn, "calendar");
			this.customerNxtBtn = new CustomerNxtBtn(this, calendarForm.ObjNxtBtn, "calendar");
			this.customerMenuBtn = new CustomerMenuBtn(this, calendarForm.ObjMenuBtn, "calendar");
			this.customerExitBtn = new CustomerExitBtn(this, calendarForm.ObjCloseBtn, "calendar");
			this.customerTodayImage = new CustomerImage(this, calendarForm.TodayImg, "calendar");
			// Must run after the editors exist, because setting the index raises
			// lstBoxCalendar_SelectedIndexChanged, which reads them. InitUIString's Items.Clear
			// has left the index at -1, so this always counts as a change.
			this.lstBoxCalendar.SelectedIndex = 0;
		}
		/// <summary>
		/// Puts the chosen editor's property list in the grid. Only the four listed parts have a
		/// list entry; the other calendar editors are edited elsewhere or not at all here.
		/// </summary>
		private void DisplayCalendarProperty(FormSkinEdit.CalendarPropertyType type)
		{
			switch (type)
			{
			case FormSkinEdit.CalendarPropertyType.Day:
				this.propertyGridCalender.SelectedObject = this.customerDay.GetProperties();
				break;
			case FormSkinEdit.CalendarPropertyType.DayOfTheWeek:
				this.propertyGridCalender.SelectedObject = this.customDayOfWeek.GetProperties();
				break;
			case FormSkinEdit.CalendarPropertyType.Month:
				this.propertyGridCalender.SelectedObject = this.customerMonth.GetProperties();
				break;
			case FormSkinEdit.CalendarPropertyType.Year:
				this.propertyGridCalender.SelectedObject = this.customerYear.GetProperties();
				break;
			}
		}
		/// <summary>
		/// The guard skips index -1, which the list reports when its items are cleared.
		/// </summary>
		private void lstBoxCalendar_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.lstBoxCalendar.SelectedIndex >= 0)
			{
				this.DisplayCalendarProperty((FormSkinEdit.CalendarPropertyType)this.lstBoxCalendar.SelectedIndex);
				this.DisplayCalendarSample((FormSkinEdit.CalendarPropertyType)this.lstBoxCalendar.SelectedIndex);
			}
		}
		/// <summary>
		/// Clears the old preview first, so a case that draws nothing leaves the box empty rather
		/// than showing the previous part.
		/// </summary>
		private void DisplayCalendarSample(FormSkinEdit.CalendarPropertyType type)
		{
			this.picBoxCalender.Image = null;
			switch (type)
			{
			case FormSkinEdit.CalendarPropertyType.Day:
				this.DrawFontSamples(this.picBoxCalender, this.customerDay.Font, this.customerDay.Color, this.customerDay.Shadow);
				break;
			case FormSkinEdit.CalendarPropertyType.DayOfTheWeek:
				// Only the day part has a shadow setting; the other parts always preview without
				// one.
				this.DrawFontSamples(this.picBoxCalender, this.customDayOfWeek.Font, this.customDayOfWeek.Color, false);
				break;
			case FormSkinEdit.CalendarPropertyType.Month:
				this.DrawFontSamples(this.picBoxCalender, this.customerMonth.Font, this.customerMonth.Color, false);
				break;
			case FormSkinEdit.CalendarPropertyType.Year:
				this.DrawFontSamples(this.picBoxCalender, this.customerYear.Font, this.customerYear.Color, false);
				break;
			}
		}
		/// <summary>
		/// Builds a new CalendarForm from the editors. Before that, each chosen picture that lies
		/// outside the skin folder is copied into it and the editor is switched to the bare file
		/// name, so the stored skin only ever names files inside its own folder.
		/// </summary>
		private CalendarForm GetCalendarAttr()
		{
			try
			{
				// Acts only on a non-blank name that is not already a file in the skin folder.
				// Example: with StrSkinPath "D:\skin\" and "E:\pics\bg.png",
				// "D:\skin\E:\pics\bg.png" does not exist, so the copy runs. A bare "bg.png" that
				// is already present in the folder skips the block.
				if (this.customercBackgrd.BackgroundPicture != null && this.customercBackgrd.BackgroundPicture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customercBackgrd.BackgroundPicture))
				{
					// A full path that already points into the skin folder needs no copy, only the
					// shortening below. Other paths are copied in, overwriting any file of the
					// same name.
					if (this.customercBackgrd.BackgroundPicture != this.StrSkinPath + Path.GetFileName(this.customercBackgrd.BackgroundPicture))
					{
						File.Copy(this.customercBackgrd.BackgroundPicture, this.StrSkinPath + Path.GetFileName(this.customercBackgrd.BackgroundPicture), true);
					}
					// Shortened to "bg.png" in the example, so the background written into the
					// CalendarForm below is the bare name.
					this.customercBackgrd.BackgroundPicture = Path.GetFileName(this.customercBackgrd.BackgroundPicture);
				}
			}
			catch (Exception ex)
			{
				// A failing copy propagates to the OK or Apply handler, which logs and shows the
				// error and stores nothing.
				throw ex;
			}
			try
			{
				if (this.customerTodayImage.Picture != null && this.customerTodayImage.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerTodayImage.Picture))
				{
					if (this.customerTodayImage.Picture != this.StrSkinPath + Path.GetFileName(this.customerTodayImage.Picture))
					{
						File.Copy(this.customerTodayImage.Picture, this.StrSkinPath + Path.GetFileName(this.customerTodayImage.Picture), true);
					}
					this.customerTodayImage.Picture = Path.GetFileName(this.customerTodayImage.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.customerMenuBtn.Picture != null && this.customerMenuBtn.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerMenuBtn.Picture))
				{
					if (this.customerMenuBtn.Picture != this.StrSkinPath + Path.GetFileName(this.customerMenuBtn.Picture))
					{
						File.Copy(this.customerMenuBtn.Picture, this.StrSkinPath + Path.GetFileName(this.customerMenuBtn.Picture), true);
					}
					this.customerMenuBtn.Picture = Path.GetFileName(this.customerMenuBtn.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.customerExitBtn.Picture != null && this.customerExitBtn.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerExitBtn.Picture))
				{
					if (this.customerExitBtn.Picture != this.StrSkinPath + Path.GetFileName(this.customerExitBtn.Picture))
					{
						File.Copy(this.customerExitBtn.Picture, this.StrSkinPath + Path.GetFileName(this.customerExitBtn.Picture), true);
					}
					this.customerExitBtn.Picture = Path.GetFileName(this.customerExitBtn.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.customerNxtBtn.Picture != null && this.customerNxtBtn.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerNxtBtn.Picture))
				{
					if (this.customerNxtBtn.Picture != this.StrSkinPath + Path.GetFileName(this.customerNxtBtn.Picture))
					{
						File.Copy(this.customerNxtBtn.Picture, this.StrSkinPath + Path.GetFileName(this.customerNxtBtn.Picture), true);
					}
					this.customerNxtBtn.Picture = Path.GetFileName(this.customerNxtBtn.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.customerPreBtn.Picture != null && this.customerPreBtn.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerPreBtn.Picture))
				{
					if (this.customerPreBtn.Picture != this.StrSkinPath + Path.GetFileName(this.customerPreBtn.Picture))
					{
						File.Copy(this.customerPreBtn.Picture, this.StrSkinPath + Path.GetFileName(this.customerPreBtn.Picture), true);
					}
					this.customerPreBtn.Picture = Path.GetFileName(this.customerPreBtn.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			// The nested initializer sets members on the ObjDay.Font object the CalendarForm
			// already holds rather than creating a new one. Every other part is likewise filled in
			// on the members the new form starts with.
			CalendarForm calendarForm = new CalendarForm
			{
				ObjDay = 
				{
					Font = 
					{
						FontName = this.customerDay.Font.Name,
						Size = (int)this.customerDay.Font.Size,
						Style = (int)this.customerDay.Font.Style
					}
				}
			};
			// Colours are stored as "$" followed by ImageProcessing's hex text of the alpha, red,
			// green and blue channels, in that order.
			calendarForm.ObjDay.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerDay.Color.A, this.customerDay.Color.R, this.customerDay.Color.G, this.customerDay.Color.B);
			calendarForm.ObjDay.Font.Shadow = this.customerDay.Shadow;
			// Font sizes above are truncated by the int cast, so 10.5 points is stored as 10.
			calendarForm.ObjDay.Offset = this.customerDay.Location;
			calendarForm.ObjDay.Dayspace = this.customerDay.Space;
			calendarForm.ObjDay.DayVerticalSpace = this.customerDay.VerticalSpace;
			calendarForm.ObjDay.EventColor = "$" + ImageProcessing.WriteHexString(this.customerDay.EventDayColor.A, this.customerDay.EventDayColor.R, this.customerDay.EventDayColor.G, this.customerDay.EventDayColor.B);
			calendarForm.ObjDay.WeekendColor = "$" + ImageProcessing.WriteHexString(this.customerDay.WeekendDayColor.A, this.customerDay.WeekendDayColor.R, this.customerDay.WeekendDayColor.G, this.customerDay.WeekendDayColor.B);
			calendarForm.ObjWeekDay.Font.FontName = this.customDayOfWeek.Font.Name;
			calendarForm.ObjWeekDay.Font.Size = (int)this.customDayOfWeek.Font.Size;
			calendarForm.ObjWeekDay.Font.Style = (int)this.customDayOfWeek.Font.Style;
			calendarForm.ObjWeekDay.Font.Color = "$" + ImageProcessing.WriteHexString(this.customDayOfWeek.Color.A, this.customDayOfWeek.Color.R, this.customDayOfWeek.Color.G, this.customDayOfWeek.Color.B);
			calendarForm.ObjWeekDay.UseShort = this.customDayOfWeek.UseShort;
			calendarForm.ObjWeekNumber.Font.FontName = this.customerWeekNum.Font.Name;
			calendarForm.ObjWeekNumber.Font.Size = (int)this.customerWeekNum.Font.Size;
			calendarForm.ObjWeekNumber.Font.Style = (int)this.customerWeekNum.Font.Style;
			calendarForm.ObjWeekNumber.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerWeekNum.Color.A, this.customerWeekNum.Color.R, this.customerWeekNum.Color.G, this.customerWeekNum.Color.B);
			calendarForm.ObjWeekNumber.Offset = this.customerWeekNum.Location;
			// Only the week-number part carries a visibility flag.
			calendarForm.ObjWeekNumber.Visible = this.customerWeekNum.Visible;
			calendarForm.ObjMonth.Font.FontName = this.customerMonth.Font.Name;
			calendarForm.ObjMonth.Font.Size = (int)this.customerMonth.Font.Size;
			calendarForm.ObjMonth.Font.Style = (int)this.customerMonth.Font.Style;
			calendarForm.ObjMonth.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerMonth.Color.A, this.customerMonth.Color.R, this.customerMonth.Color.G, this.customerMonth.Color.B);
			calendarForm.ObjMonth.Offset = this.customerMonth.Location;
			calendarForm.ObjYear.Font.FontName = this.customerYear.Font.Name;
			calendarForm.ObjYear.Font.Size = (int)this.customerYear.Font.Size;
			calendarForm.ObjYear.Font.Style = (int)this.customerYear.Font.Style;
			calendarForm.ObjYear.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerYear.Color.A, this.customerYear.Color.R, this.customerYear.Color.G, this.customerYear.Color.B);
			calendarForm.ObjYear.Offset = this.customerYear.Location;
			// These reads come after the copy step, so a relocated picture is written here as its
			// bare file name.
			calendarForm.ObjBackground.Bitmap = this.customercBackgrd.BackgroundPicture;
			calendarForm.ObjBackground.Offset = this.customercBackgrd.Location;
			calendarForm.ObjBackground.Width = this.customercBackgrd.Width;
			calendarForm.ObjBackground.Height = this.customercBackgrd.Height;
			calendarForm.ObjBackground.MarginLeft = this.customercBackgrd.LeftMargin;
			calendarForm.ObjBackground.MarginTop = this.customercBackgrd.TopMargin;
			calendarForm.ObjBackground.MarginRight = this.customercBackgrd.RightMargin;
			calendarForm.ObjBackground.MarginBottom = this.customercBackgrd.BottomMargin;
			calendarForm.ObjBackground.BottomPadding = this.customercBackgrd.BottomPadding;
			calendarForm.ObjPreBtn.Img = this.customerPreBtn.Picture;
			calendarForm.ObjPreBtn.Width = this.customerPreBtn.Width;
			calendarForm.ObjPreBtn.Height = this.customerPreBtn.Height;
			calendarForm.ObjNxtBtn.Img = this.customerNxtBtn.Picture;
			calendarForm.ObjNxtBtn.Width = this.customerNxtBtn.Width;
			calendarForm.ObjNxtBtn.Height = this.customerNxtBtn.Height;
			calendarForm.ObjMenuBtn.Img = this.customerMenuBtn.Picture;
			calendarForm.ObjMenuBtn.Width = this.customerMenuBtn.Width;
			calendarForm.ObjMenuBtn.Height = this.customerMenuBtn.Height;
			calendarForm.ObjCloseBtn.Img = this.customerExitBtn.Picture;
			calendarForm.ObjCloseBtn.Width = this.customerExitBtn.Width;
			calendarForm.ObjCloseBtn.Height = this.customerExitBtn.Height;
			// The today image name was shortened by the same copy step at the top of this method.
			calendarForm.TodayImg = this.customerTodayImage.Picture;
			return calendarForm;
		}
		/// <summary>
		/// Called by the calendar editors after an edit. It redraws the preview for that part,
		/// marks the calendar for storing and enables Apply.
		/// </summary>
		public void CalendarAttrChanged(FormSkinEdit.CalendarPropertyType type)
		{
			this.DisplayCalendarSample(type);
			this.CalendarChanged = true;
			this.btnApply.Enabled = true;
		}
		/// <summary>
		/// Same work as InitCalendarProperty, but for the single-row tab, tagging each editor
		/// "singleRow" so its change reports reach SingleRowCalendarAttrChanged.
		/// </summary>
		private void InitSingleRowProperty(CalendarForm calendarForm)
		{
			SysLog.AddLog("Init calendar property");
			this.SingleRowCalendarChanged = false;
			this.singleRowDay = new CustomerDay(this, calendarForm.ObjDay, "singleRow");
			this.singleRowDay.GetType().GetProperties();
			this.singleRowDayOfWeek = new CustomFont2(this, calendarForm.ObjWeekDay, "singleRow", calendarForm.ObjWeekDay.UseShort);
			this.singleRowWeekNum = new CustomerWeekNum(this, calendarForm.ObjWeekNumber, "singleRow");
			this.singleRowMonth = new CustomerMonth(this, calendarForm.ObjMonth, "singleRow");
			this.singleRowYear = new CustomerYear(this, calendarForm.ObjYear, "singleRow");
			this.singleRowBackgrd = new CustomerBackgrd(this, calendarForm.ObjBackground, "singleRow");
			this.singleRowPreBtn = new CustomerPreBtn(this, calendarForm.ObjPreBtn, "singleRow");
			this.singleRowNxtBtn = new CustomerNxtBtn(this, calendarForm.ObjNxtBtn, "singleRow");
			this.singleRowMenuBtn = new CustomerMenuBtn(this, calendarForm.ObjMenuBtn, "singleRow");
			this.singleRowExitBtn = new CustomerExitBtn(this, calendarForm.ObjCloseBtn, "singleRow");
			this.singleRowTodayImage = new CustomerImage(this, calendarForm.TodayImg, "singleRow");
			// Raises lstBoxSingleRowCalendar_SelectedIndexChanged, which shows the background
			// entry first because Background is value 0.
			this.lstBoxSingleRow.SelectedIndex = 0;
		}
		/// <summary>
		/// Unlike the multi-row tab, this tab also offers the background editor in the grid.
		/// </summary>
		private void DisplaySingleRowCalendarProperty(FormSkinEdit.SingleRowPropertyType type)
		{
			switch (type)
			{
			case FormSkinEdit.SingleRowPropertyType.Day:
				this.propertyGridSingleRow.SelectedObject = this.singleRowDay.GetProperties();
				break;
			case FormSkinEdit.SingleRowPropertyType.DayOfTheWeek:
				this.propertyGridSingleRow.SelectedObject = this.singleRowDayOfWeek.GetProperties();
				break;
			case FormSkinEdit.SingleRowPropertyType.Month:
				this.propertyGridSingleRow.SelectedObject = this.singleRowMonth.GetProperties();
				break;
			case FormSkinEdit.SingleRowPropertyType.Year:
				this.propertyGridSingleRow.SelectedObject = this.singleRowYear.GetProperties();
				break;
			case FormSkinEdit.SingleRowPropertyType.Background:
				this.propertyGridSingleRow.SelectedObject = this.singleRowBackgrd.GetProperties();
				break;
			}
		}
		private void lstBoxSingleRowCalendar_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.lstBoxSingleRow.SelectedIndex >= 0)
			{
				this.DisplaySingleRowCalendarProperty((FormSkinEdit.SingleRowPropertyType)this.lstBoxSingleRow.SelectedIndex);
				this.DisplaySingleRowCalendarSample((FormSkinEdit.SingleRowPropertyType)this.lstBoxSingleRow.SelectedIndex);
			}
		}
		/// <summary>
		/// The background entry previews the picture file itself; the text parts preview a sample
		/// string in their font.
		/// </summary>
		private void DisplaySingleRowCalendarSample(FormSkinEdit.SingleRowPropertyType type)
		{
			this.picBoxSingleRow.Image = null;
			switch (type)
			{
			case FormSkinEdit.SingleRowPropertyType.Day:
				this.DrawFontSamples(this.picBoxSingleRow, this.singleRowDay.Font, this.singleRowDay.Color, this.singleRowDay.Shadow);
				break;
			case FormSkinEdit.SingleRowPropertyType.DayOfTheWeek:
				this.DrawFontSamples(this.picBoxSingleRow, this.singleRowDayOfWeek.Font, this.singleRowDayOfWeek.Color, false);
				break;
			case FormSkinEdit.SingleRowPropertyType.Month:
				this.DrawFontSamples(this.picBoxSingleRow, this.singleRowMonth.Font, this.singleRowMonth.Color, false);
				break;
			case FormSkinEdit.SingleRowPropertyType.Year:
				this.DrawFontSamples(this.picBoxSingleRow, this.singleRowYear.Font, this.singleRowYear.Color, false);
				break;
			case FormSkinEdit.SingleRowPropertyType.Background:
				this.DrawImgSamples(this.picBoxSingleRow, this.singleRowBackgrd.BackgroundPicture);
				break;
			}
		}
		/// <summary>
		/// Mirrors GetCalendarAttr for the single-row editors. Pictures are copied into the skin
		/// folder and shortened the same way, and the values are written into a new SingleRowForm
		/// with the same members as CalendarForm.
		/// </summary>
		private SingleRowForm GetSingleRowCalendarAttr()
		{
			try
			{
				if (this.singleRowBackgrd.BackgroundPicture != null && this.singleRowBackgrd.BackgroundPicture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.singleRowBackgrd.BackgroundPicture))
				{
					if (this.singleRowBackgrd.BackgroundPicture != this.StrSkinPath + Path.GetFileName(this.singleRowBackgrd.BackgroundPicture))
					{
						File.Copy(this.singleRowBackgrd.BackgroundPicture, this.StrSkinPath + Path.GetFileName(this.singleRowBackgrd.BackgroundPicture), true);
					}
					this.singleRowBackgrd.BackgroundPicture = Path.GetFileName(this.singleRowBackgrd.BackgroundPicture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.singleRowTodayImage.Picture != null && this.singleRowTodayImage.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.singleRowTodayImage.Picture))
				{
					if (this.singleRowTodayImage.Picture != this.StrSkinPath + Path.GetFileName(this.singleRowTodayImage.Picture))
					{
						File.Copy(this.singleRowTodayImage.Picture, this.StrSkinPath + Path.GetFileName(this.singleRowTodayImage.Picture), true);
					}
					this.singleRowTodayImage.Picture = Path.GetFileName(this.singleRowTodayImage.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.singleRowMenuBtn.Picture != null && this.singleRowMenuBtn.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.singleRowMenuBtn.Picture))
				{
					if (this.singleRowMenuBtn.Picture != this.StrSkinPath + Path.GetFileName(this.singleRowMenuBtn.Picture))
					{
						File.Copy(this.singleRowMenuBtn.Picture, this.StrSkinPath + Path.GetFileName(this.singleRowMenuBtn.Picture), true);
					}
					this.singleRowMenuBtn.Picture = Path.GetFileName(this.singleRowMenuBtn.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.singleRowExitBtn.Picture != null && this.singleRowExitBtn.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.singleRowExitBtn.Picture))
				{
					if (this.singleRowExitBtn.Picture != this.StrSkinPath + Path.GetFileName(this.singleRowExitBtn.Picture))
					{
						File.Copy(this.singleRowExitBtn.Picture, this.StrSkinPath + Path.GetFileName(this.singleRowExitBtn.Picture), true);
					}
					this.singleRowExitBtn.Picture = Path.GetFileName(this.singleRowExitBtn.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.singleRowNxtBtn.Picture != null && this.singleRowNxtBtn.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.singleRowNxtBtn.Picture))
				{
					if (this.singleRowNxtBtn.Picture != this.StrSkinPath + Path.GetFileName(this.singleRowNxtBtn.Picture))
					{
						File.Copy(this.singleRowNxtBtn.Picture, this.StrSkinPath + Path.GetFileName(this.singleRowNxtBtn.Picture), true);
					}
					this.singleRowNxtBtn.Picture = Path.GetFileName(this.singleRowNxtBtn.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.singleRowPreBtn.Picture != null && this.singleRowPreBtn.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.singleRowPreBtn.Picture))
				{
					if (this.singleRowPreBtn.Picture != this.StrSkinPath + Path.GetFileName(this.singleRowPreBtn.Picture))
					{
						File.Copy(this.singleRowPreBtn.Picture, this.StrSkinPath + Path.GetFileName(this.singleRowPreBtn.Picture), true);
					}
					this.singleRowPreBtn.Picture = Path.GetFileName(this.singleRowPreBtn.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			// As in GetCalendarAttr, the nested initializer fills the font the new form already
			// holds.
			SingleRowForm singleRowForm = new SingleRowForm
			{
				ObjDay = 
				{
					Font = 
					{
						FontName = this.singleRowDay.Font.Name,
						Size = (int)this.singleRowDay.Font.Size,
						Style = (int)this.singleRowDay.Font.Style
					}
				}
			};
			singleRowForm.ObjDay.Font.Color = "$" + ImageProcessing.WriteHexString(this.singleRowDay.Color.A, this.singleRowDay.Color.R, this.singleRowDay.Color.G, this.singleRowDay.Color.B);
			singleRowForm.ObjDay.Font.Shadow = this.singleRowDay.Shadow;
			singleRowForm.ObjDay.Offset = this.singleRowDay.Location;
			singleRowForm.ObjDay.Dayspace = this.singleRowDay.Space;
			singleRowForm.ObjDay.DayVerticalSpace = this.singleRowDay.VerticalSpace;
			singleRowForm.ObjDay.EventColor = "$" + ImageProcessing.WriteHexString(this.singleRowDay.EventDayColor.A, this.singleRowDay.EventDayColor.R, this.singleRowDay.EventDayColor.G, this.singleRowDay.EventDayColor.B);
			singleRowForm.ObjDay.WeekendColor = "$" + ImageProcessing.WriteHexString(this.singleRowDay.WeekendDayColor.A, this.singleRowDay.WeekendDayColor.R, this.singleRowDay.WeekendDayColor.G, this.singleRowDay.WeekendDayColor.B);
			singleRowForm.ObjWeekDay.Font.FontName = this.singleRowDayOfWeek.Font.Name;
			singleRowForm.ObjWeekDay.Font.Size = (int)this.singleRowDayOfWeek.Font.Size;
			singleRowForm.ObjWeekDay.Font.Style = (int)this.singleRowDayOfWeek.Font.Style;
			singleRowForm.ObjWeekDay.Font.Color = "$" + ImageProcessing.WriteHexString(this.singleRowDayOfWeek.Color.A, this.singleRowDayOfWeek.Color.R, this.singleRowDayOfWeek.Color.G, this.singleRowDayOfWeek.Color.B);
			singleRowForm.ObjWeekDay.UseShort = this.singleRowDayOfWeek.UseShort;
			singleRowForm.ObjWeekNumber.Font.FontName = this.singleRowWeekNum.Font.Name;
			singleRowForm.ObjWeekNumber.Font.Size = (int)this.singleRowWeekNum.Font.Size;
			singleRowForm.ObjWeekNumber.Font.Style = (int)this.singleRowWeekNum.Font.Style;
			singleRowForm.ObjWeekNumber.Font.Color = "$" + ImageProcessing.WriteHexString(this.singleRowWeekNum.Color.A, this.singleRowWeekNum.Color.R, this.singleRowWeekNum.Color.G, this.singleRowWeekNum.Color.B);
			singleRowForm.ObjWeekNumber.Offset = this.singleRowWeekNum.Location;
			singleRowForm.ObjWeekNumber.Visible = this.singleRowWeekNum.Visible;
			singleRowForm.ObjMonth.Font.FontName = this.singleRowMonth.Font.Name;
			singleRowForm.ObjMonth.Font.Size = (int)this.singleRowMonth.Font.Size;
			singleRowForm.ObjMonth.Font.Style = (int)this.singleRowMonth.Font.Style;
			singleRowForm.ObjMonth.Font.Color = "$" + ImageProcessing.WriteHexString(this.singleRowMonth.Color.A, this.singleRowMonth.Color.R, this.singleRowMonth.Color.G, this.singleRowMonth.Color.B);
			singleRowForm.ObjMonth.Offset = this.singleRowMonth.Location;
			singleRowForm.ObjYear.Font.FontName = this.singleRowYear.Font.Name;
			singleRowForm.ObjYear.Font.Size = (int)this.singleRowYear.Font.Size;
			singleRowForm.ObjYear.Font.Style = (int)this.singleRowYear.Font.Style;
			singleRowForm.ObjYear.Font.Color = "$" + ImageProcessing.WriteHexString(this.singleRowYear.Color.A, this.singleRowYear.Color.R, this.singleRowYear.Color.G, this.singleRowYear.Color.B);
			singleRowForm.ObjYear.Offset = this.singleRowYear.Location;
			singleRowForm.ObjBackground.Bitmap = this.singleRowBackgrd.BackgroundPicture;
			singleRowForm.ObjBackground.Offset = this.singleRowBackgrd.Location;
			singleRowForm.ObjBackground.Width = this.singleRowBackgrd.Width;
			singleRowForm.ObjBackground.Height = this.singleRowBackgrd.Height;
			singleRowForm.ObjBackground.MarginLeft = this.singleRowBackgrd.LeftMargin;
			singleRowForm.ObjBackground.MarginTop = this.singleRowBackgrd.TopMargin;
			singleRowForm.ObjBackground.MarginRight = this.singleRowBackgrd.RightMargin;
			singleRowForm.ObjBackground.MarginBottom = this.singleRowBackgrd.BottomMargin;
			singleRowForm.ObjBackground.BottomPadding = this.singleRowBackgrd.BottomPadding;
			singleRowForm.ObjPreBtn.Img = this.singleRowPreBtn.Picture;
			singleRowForm.ObjPreBtn.Width = this.singleRowPreBtn.Width;
			singleRowForm.ObjPreBtn.Height = this.singleRowPreBtn.Height;
			singleRowForm.ObjNxtBtn.Img = this.singleRowNxtBtn.Picture;
			singleRowForm.ObjNxtBtn.Width = this.singleRowNxtBtn.Width;
			singleRowForm.ObjNxtBtn.Height = this.singleRowNxtBtn.Height;
			singleRowForm.ObjMenuBtn.Img = this.singleRowMenuBtn.Picture;
			singleRowForm.ObjMenuBtn.Width = this.singleRowMenuBtn.Width;
			singleRowForm.ObjMenuBtn.Height = this.singleRowMenuBtn.Height;
			singleRowForm.ObjCloseBtn.Img = this.singleRowExitBtn.Picture;
			singleRowForm.ObjCloseBtn.Width = this.singleRowExitBtn.Width;
			singleRowForm.ObjCloseBtn.Height = this.singleRowExitBtn.Height;
			singleRowForm.TodayImg = this.singleRowTodayImage.Picture;
			return singleRowForm;
		}
		/// <summary>
		/// Called by the single-row editors after an edit. It redraws that part's preview, marks
		/// the single-row calendar for storing and enables Apply.
		/// </summary>
		public void SingleRowCalendarAttrChanged(FormSkinEdit.SingleRowPropertyType type)
		{
			this.DisplaySingleRowCalendarSample(type);
			this.SingleRowCalendarChanged = true;
			this.btnApply.Enabled = true;
		}
		/// <summary>
		/// Edits the application's current skin, with StrSkinPath taken from the settings. The
		/// index picks the starting tab in designer order: single-row 0, calendar 1, event 2, to-do
		/// 3, weather 4, motto 5, sidebar 6.
		/// </summary>
		public FormSkinEdit(int index)
		{
			this.InitializeComponent();
			this.objSetting = Setting.Instance();
			this.objSkin = Skin.InitSkinObj(this.objSetting.AppSkinFilename);
			this.StrSkinPath = this.objSetting.AppSkinPath;
			this.tabControl.SelectedIndex = index;
		}
		/// <summary>
		/// Edits the skin of the named style under the skin root folder. The path ends in a
		/// backslash so file names can be appended to it directly.
		/// </summary>
		public FormSkinEdit(string styleName)
		{
			this.InitializeComponent();
			this.objSetting = Setting.Instance();
			this.objSkin = Skin.CreateNewSkinObj(this.objSetting.AppSkinRootPath + styleName + "\\skin.xml");
			this.StrSkinPath = this.objSetting.AppSkinRootPath + styleName + "\\";
		}
		/// <summary>
		/// Builds the editors for every tab. It is also re-run by buttonDefault_Click with null
		/// arguments, so it must not rely on sender or e. On each run it resets every changed flag
		/// and disables Apply.
		/// </summary>
		private void FormSkinEdit_Load(object sender, EventArgs e)
		{
			// Must come first: it fills the list boxes, and each Init... call below selects index
			// 0, which needs the items to exist.
			this.InitUIString();
			this.btnApply.Enabled = false;
			this.InitSingleRowProperty(this.objSkin.ObjSingleRowForm);
			this.InitCalendarProperty(this.objSkin.ObjCalendarForm);
			this.InitEventProperty(this.objSkin.ObjEventForm);
			this.InitTodoProperty(this.objSkin.ObjTodoForm);
			this.InitWeatherProperty(this.objSkin.ObjWetherForm);
			this.InitMottoProperty(this.objSkin.ObjMottoForm);
			this.InitGeneralProperty(this.objSkin.ObjGeneralForm);
			// If the skin folder has no today.png, one is copied in from the application's data
			// folder. Any failure, such as a missing source, is ignored and the load goes on.
			string todayImage = this.StrSkinPath + "today.png";
			if (!File.Exists(todayImage))
			{
				try
				{
					File.Copy(this.objSetting.AppDataPath + "Img\\today.png", todayImage);
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Fills the tab titles, list boxes, combo boxes and button texts. Most come from
		/// Languages.FmtResString; the single-row, multi-row and motto tab titles and the single
		/// entries of the motto and sidebar lists are fixed strings.
		/// </summary>
		private void InitUIString()
		{
			this.tabPageSingleRow.Text = "单行日历";
			this.lstBoxSingleRow.Items.Clear();
			// The order here defines the SingleRowPropertyType values: background, year, month,
			// weekday, day.
			this.lstBoxSingleRow.Items.AddRange(new object[]
			{
				Languages.FmtResString("lstBoxCalendarBackground"),
				Languages.FmtResString("lstBoxCalendarYear"),
				Languages.FmtResString("lstBoxCalendarMonth"),
				Languages.FmtResString("lstBoxCalendarDayOfTheWeek"),
				Languages.FmtResString("lstBoxCalendarDay")
			});
			this.tabPageCalendar.Text = "多行日历";
			this.lstBoxCalendar.Items.Clear();
			// Same items as the single-row list but without the background entry, matching
			// CalendarPropertyType.
			this.lstBoxCalendar.Items.AddRange(new object[]
			{
				Languages.FmtResString("lstBoxCalendarYear"),
				Languages.FmtResString("lstBoxCalendarMonth"),
				Languages.FmtResString("lstBoxCalendarDayOfTheWeek"),
				Languages.FmtResString("lstBoxCalendarDay")
			});
			this.tabPageEvent.Text = Languages.FmtResString("formEventEditTabPageEventText");
			this.cboBoxEvent.Items.Clear();
			// Index 0 is the picture header and index 1 the text header. The event and to-do
			// display code tests for index 1 to choose the text header editor.
			this.cboBoxEvent.Items.AddRange(new object[]
			{
				Languages.FmtResString("cboBoxEventUsePicture"),
				Languages.FmtResString("cboBoxEventUseText")
			});
			this.lstBoxEvent.Items.Clear();
			this.lstBoxEvent.Items.AddRange(new object[]
			{
				Languages.FmtResString("lstBoxEventHeader"),
				Languages.FmtResString("lstBoxEventText"),
				Languages.FmtResString("lstBoxEventTextDate")
			});
			this.tabPageTodo.Text = Languages.FmtResString("formSkinEdittabPageEventText");
			this.cboBoxTodo.Items.Clear();
			this.cboBoxTodo.Items.AddRange(new object[]
			{
				Languages.FmtResString("cboBoxEventUsePicture"),
				Languages.FmtResString("cboBoxEventUseText")
			});
			this.lstBoxTodo.Items.Clear();
			this.lstBoxTodo.Items.AddRange(new object[]
			{
				Languages.FmtResString("lstBoxTodoHeader"),
				Languages.FmtResString("lstBoxTodoText"),
				Languages.FmtResString("lstBoxTodoTextDate")
			});
			this.tabPageWeather.Text = Languages.FmtResString("uctrlWeatherSettinggrpBoxWeatherText");
			this.listBoxWeather.Items.Clear();
			// Order must match WeatherPropertyType: today's temperature, city, weekday name,
			// temperature.
			this.listBoxWeather.Items.AddRange(new object[]
			{
				Languages.FmtResString("listboxWeatherTodayTemperature"),
				Languages.FmtResString("listboxWeatherCity"),
				Languages.FmtResString("listboxWeatherDayName"),
				Languages.FmtResString("listboxWeatherTemperature")
			});
			this.tabPageMotto.Text = "桌面小语";
			this.listBoxMotto.Items.Clear();
			// One entry, so the only selectable index is 0, which is MottoPropertyType.Basic.
			this.listBoxMotto.Items.AddRange(new object[]
			{
				"属性"
			});
			this.listBoxGeneral.Items.Clear();
			this.listBoxGeneral.Items.AddRange(new object[]
			{
				"属性"
			});
			this.btnApply.Text = Languages.FmtResString("formSettingbtnApplyText");
			this.btnCancel.Text = Languages.FmtResString("formEventEditbtnCancelText");
			this.btnOk.Text = Languages.FmtResString("formEventEditbtnOkText");
			this.buttonDefault.Text = Languages.FmtResString("formSkinEditButtonDefaultText");
			this.Text = Languages.FmtResString("formSkinEditName");
		}
		/// <summary>
		/// Clears the shared reference, so a closed form no longer matches staticForm.
		/// </summary>
		private void FormSkinEdit_FormClosing(object sender, FormClosingEventArgs e)
		{
			FormSkinEdit.staticForm = null;
		}
		/// <summary>
		/// Draws a fixed sample string centred in a new bitmap the size of the box, in the given
		/// font and colour, and hands the bitmap to the box. The previous image is replaced but not
		/// disposed here.
		/// </summary>
		private void DrawFontSamples(PictureBox box, Font font, Color color, bool shadow)
		{
			string text = "Sample 1 2 3 4";
			Bitmap bitmap = new Bitmap(box.Width, box.Height);
			Graphics graphics = Graphics.FromImage(bitmap);
			SizeF sizeF = graphics.MeasureString(text, font);
			// Centres the measured text. For a 638 by 180 box and text measuring 200 by 30, the
			// origin is ((638 - 200) / 2, (180 - 30) / 2) = (219, 75). Text larger than the box
			// gives a negative origin and is clipped at both sides.
			PointF pointF = new PointF(((float)box.Width - sizeF.Width) / 2f, ((float)box.Height - sizeF.Height) / 2f);
			// Follows the application's anti-alias setting, so the preview matches how the desktop
			// is drawn.
			graphics.SmoothingMode = (this.objSetting.ObjAppearenceSetting.AntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.Default);
			graphics.TextRenderingHint = (this.objSetting.ObjAppearenceSetting.AntiAlias ? TextRenderingHint.AntiAlias : TextRenderingHint.SystemDefault);
			if (shadow)
			{
				// The black shadow is drawn first, 1.5 pixels left and 1 pixel up, so the coloured
				// text drawn next lies over it.
				graphics.DrawString(text, font, Brushes.Black, pointF.X - 1.5f, pointF.Y - 1f);
			}
			SolidBrush brush = new SolidBrush(color);
			graphics.DrawString(text, font, brush, pointF);
			// Brush and Graphics are released here. The bitmap is not, because the box keeps using
			// it.
			brush.Dispose();
			graphics.Dispose();
			box.Image = bitmap;
		}
		/// <summary>
		/// Shows an image file in the box. Images larger than the box in either direction are
		/// scaled to fit; smaller ones are shown centred at their own size.
		/// </summary>
		private void DrawImgSamples(PictureBox box, string filename)
		{
			try
			{
				// A name without ':' is taken as relative to the skin folder, so "bg.png" becomes
				// StrSkinPath + "bg.png", while "C:\pics\bg.png" is used as is.
				if (filename.IndexOf(':') == -1)
				{
					filename = this.StrSkinPath + filename;
				}
				Image image = ImageProcessing.LoadImage(filename);
				// Example: a 700 by 100 image in a 638 by 180 box is wider than the box, so it is
				// zoomed down to fit.
				if (image.Width > box.Width || image.Height > box.Height)
				{
					box.SizeMode = PictureBoxSizeMode.Zoom;
				}
				else
				{
					box.SizeMode = PictureBoxSizeMode.CenterImage;
				}
				box.Image = image;
			}
			catch (Exception ex)
			{
				// A load failure, or a null name, only logs the message and leaves the box's
				// current image and size mode in place.
				SysLog.AddLog("Draw image samples: " + ex.Message);
			}
		}
		/// <summary>
		/// Variant that resizes the box to the given size instead of choosing a size mode. Relative
		/// names resolve the same way as in the other overload.
		/// </summary>
		private void DrawImgSamples(PictureBox box, string filename, Size imgSize)
		{
			try
			{
				if (filename.IndexOf(':') == -1)
				{
					filename = this.StrSkinPath + filename;
				}
				Image image = ImageProcessing.LoadImage(filename);
				box.Size = imgSize;
				box.Image = image;
			}
			catch (Exception ex)
			{
				SysLog.AddLog("Draw image samples: " + ex.Message);
			}
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Closes without storing. Any edits since the last Apply are discarded with the editor
			// objects.
			base.Close();
		}
		/// <summary>
		/// Rebuilds each changed section, stores them in one StoreSkinSettings call, triggers a
		/// refresh and closes the form. Unchanged sections are passed as null. On any error the
		/// message is shown and the form stays open with edits intact.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			// RefreshType is combined as bit flags. Skin is always set, and each changed section
			// ORs in its own area, so an edited calendar and weather section give Skin | Calendar
			// | Weather.
			RefreshType refresh = RefreshType.Skin;
			SingleRowForm objSingleRowForm = null;
			CalendarForm objCalendarForm = null;
			EventForm objEventForm = null;
			TodoForm objTodoForm = null;
			WeatherForm objWetherForm = null;
			MottoForm objMottoForm = null;
			GeneralForm objGeneralForm = null;
			try
			{
				if (this.SingleRowCalendarChanged)
				{
					// Can throw from the image copy step, which jumps to the catch below before
					// anything is stored.
					objSingleRowForm = this.GetSingleRowCalendarAttr();
					refresh = (RefreshType.Calendar | refresh);
				}
				if (this.CalendarChanged)
				{
					objCalendarForm = this.GetCalendarAttr();
					refresh = (RefreshType.Calendar | refresh);
				}
				if (this.EventChanged)
				{
					objEventForm = this.GetEventAttr();
					refresh = (RefreshType.Appointment | refresh);
				}
				if (this.WeatherChanged)
				{
					objWetherForm = this.GetWeatherAttr();
					refresh = (RefreshType.Weather | refresh);
				}
				if (this.TodoChanged)
				{
					objTodoForm = this.GetTodoAttr();
					refresh = (RefreshType.Task | refresh);
				}
				if (this.MottoChanged)
				{
					objMottoForm = this.GetMottoAttr();
					refresh = (RefreshType.Motto | refresh);
				}
				if (this.GeneralChanged)
				{
					objGeneralForm = this.GetGeneralAttr();
					// A sidebar change refreshes under the Calendar flag.
					refresh = (RefreshType.Calendar | refresh);
				}
				this.objSkin.StoreSkinSettings(objSingleRowForm, objCalendarForm, objEventForm, objWetherForm, objTodoForm, objMottoForm, objGeneralForm);
			}
			catch (Exception ex)
			{
				SysLog.AddLog("Store setting(OK): " + ex.Message);
				MessageBox.Show(ex.Message, Languages.FmtResString("StringError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// Returning here keeps the dialog open, so the user can correct the input and
				// retry.
				return;
			}
			if (FormSkinEdit.staticForm == this)
			{
				// Only the instance held in staticForm raises the refresh. Any other instance
				// stores the skin without raising one.
				XEventHandler.ShouldRefresh(refresh);
			}
			base.Close();
		}
		/// <summary>
		/// Same storing steps as btnOk_Click, but the form stays open and Apply is disabled until
		/// the next edit calls an ...AttrChanged method.
		/// </summary>
		private void btnApply_Click(object sender, EventArgs e)
		{
			RefreshType refresh = RefreshType.Skin;
			SingleRowForm objSingleRowForm = null;
			CalendarForm objCalendarForm = null;
			EventForm objEventForm = null;
			TodoForm objTodoForm = null;
			WeatherForm objWetherForm = null;
			MottoForm objMottoForm = null;
			GeneralForm objGeneralForm = null;
			try
			{
				if (this.SingleRowCalendarChanged)
				{
					objSingleRowForm = this.GetSingleRowCalendarAttr();
					refresh = (RefreshType.Calendar | refresh);
				}
				if (this.CalendarChanged)
				{
					objCalendarForm = this.GetCalendarAttr();
					refresh = (RefreshType.Calendar | refresh);
				}
				if (this.EventChanged)
				{
					objEventForm = this.GetEventAttr();
					refresh = (RefreshType.Appointment | refresh);
				}
				if (this.WeatherChanged)
				{
					objWetherForm = this.GetWeatherAttr();
					refresh = (RefreshType.Weather | refresh);
				}
				if (this.TodoChanged)
				{
					objTodoForm = this.GetTodoAttr();
					refresh = (RefreshType.Task | refresh);
				}
				if (this.MottoChanged)
				{
					objMottoForm = this.GetMottoAttr();
					refresh = (RefreshType.Motto | refresh);
				}
				if (this.GeneralChanged)
				{
					objGeneralForm = this.GetGeneralAttr();
					refresh = (RefreshType.Calendar | refresh);
				}
				this.objSkin.StoreSkinSettings(objSingleRowForm, objCalendarForm, objEventForm, objWetherForm, objTodoForm, objMottoForm, objGeneralForm);
			}
			catch (Exception ex)
			{
				SysLog.AddLog("Store setting(Apply): " + ex.Message);
				MessageBox.Show(ex.Message, Languages.FmtResString("StringError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			if (FormSkinEdit.staticForm == this)
			{
				XEventHandler.ShouldRefresh(refresh);
			}
			this.btnApply.Enabled = false;
		}
		/// <summary>
		/// Resets the skin file in the current skin folder to the default and refreshes the
		/// desktop. It then rebuilds every editor from the new skin by re-running the load handler
		/// and redraws all tabs.
		/// </summary>
		private void buttonDefault_Click(object sender, EventArgs e)
		{
			this.objSkin = Skin.SetDefaultSkin(this.StrSkinPath + "skin.xml");
			XEventHandler.ShouldRefresh(RefreshType.Calendar | RefreshType.Appointment | RefreshType.Weather | RefreshType.Task | RefreshType.Skin);
			// Re-running the load handler discards all editor objects, clears every changed flag
			// and disables Apply, so earlier unsaved edits are lost.
			this.FormSkinEdit_Load(null, null);
			this.Redraw();
		}
		/// <summary>
		/// Refills every tab's grid and preview from its list box's current index. An index of -1
		/// matches no case in the display methods and leaves that tab as it was.
		/// </summary>
		public virtual void Redraw()
		{
			this.DisplayWeatherProperty((FormSkinEdit.WeatherPropertyType)this.listBoxWeather.SelectedIndex);
			this.DisplayWeatherSamples((FormSkinEdit.WeatherPropertyType)this.listBoxWeather.SelectedIndex);
			this.DisplayCalendarProperty((FormSkinEdit.CalendarPropertyType)this.lstBoxCalendar.SelectedIndex);
			this.DisplayCalendarSample((FormSkinEdit.CalendarPropertyType)this.lstBoxCalendar.SelectedIndex);
			this.DisplayEventProperty((FormSkinEdit.EventPropertyType)this.lstBoxEvent.SelectedIndex);
			this.DisplayEventSamples((FormSkinEdit.EventPropertyType)this.lstBoxEvent.SelectedIndex);
			this.DisplayTodoProperty((FormSkinEdit.TodoPropertyType)this.lstBoxTodo.SelectedIndex);
			this.DisplayTodoSamples((FormSkinEdit.TodoPropertyType)this.lstBoxTodo.SelectedIndex);
			this.DisplayMottoProperty((FormSkinEdit.MottoPropertyType)this.listBoxMotto.SelectedIndex);
			this.DisplayMottoSamples((FormSkinEdit.MottoPropertyType)this.listBoxMotto.SelectedIndex);
			this.DisplayGeneralProperty((FormSkinEdit.GeneralPropertyType)this.listBoxGeneral.SelectedIndex);
			this.DisplayGeneralSamples((FormSkinEdit.GeneralPropertyType)this.listBoxGeneral.SelectedIndex);
		}
		/// <summary>
		/// Disposes the designer component container when called from Dispose, then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the designer layout: seven tab pages in the order single-row, calendar, event,
		/// to-do, weather, motto, sidebar, each with a list box, a property grid and a preview box.
		/// It also adds the four buttons and hooks the list, combo, button, Load and FormClosing
		/// events. OK and Cancel are the form's accept and cancel buttons, and scaling follows the
		/// screen DPI against a 144-dpi design.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new TabControl();
			this.tabPageSingleRow = new TabPage();
			this.tableLayoutPanel6 = new TableLayoutPanel();
			this.lstBoxSingleRow = new ListBox();
			this.propertyGridSingleRow = new PropertyGrid();
			this.picBoxSingleRow = new PictureBox();
			this.tabPageCalendar = new TabPage();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.lstBoxCalendar = new ListBox();
			this.propertyGridCalender = new PropertyGrid();
			this.picBoxCalender = new PictureBox();
			this.tabPageEvent = new TabPage();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.pictureBoxEvent = new PictureBox();
			this.lstBoxEvent = new ListBox();
			this.panel1 = new Panel();
			this.propertyGridEvent = new PropertyGrid();
			this.cboBoxEvent = new ComboBox();
			this.tabPageTodo = new TabPage();
			this.tableLayoutPanel3 = new TableLayoutPanel();
			this.pictureBoxTodo = new PictureBox();
			this.lstBoxTodo = new ListBox();
			this.panel2 = new Panel();
			this.cboBoxTodo = new ComboBox();
			this.propertyGridTodo = new PropertyGrid();
			this.tabPageWeather = new TabPage();
			this.tableLayoutPanel4 = new TableLayoutPanel();
			this.listBoxWeather = new ListBox();
			this.pictureBoxWeather = new PictureBox();
			this.propertyGridWeather = new PropertyGrid();
			this.tabPageMotto = new TabPage();
			this.tableLayoutPanel5 = new TableLayoutPanel();
			this.listBoxMotto = new ListBox();
			this.pictureBoxMotto = new PictureBox();
			this.propertyGridMotto = new PropertyGrid();
			this.tabPageGeneral = new TabPage();
			this.tableLayoutPanel7 = new TableLayoutPanel();
			this.listBoxGeneral = new ListBox();
			this.pictureBoxGeneral = new PictureBox();
			this.propertyGridGeneral = new PropertyGrid();
			this.btnApply = new Button();
			this.btnCancel = new Button();
			this.btnOk = new Button();
			this.buttonDefault = new Button();
			this.tabControl.SuspendLayout();
			this.tabPageSingleRow.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			((ISupportInitialize)this.picBoxSingleRow).BeginInit();
			this.tabPageCalendar.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)this.picBoxCalender).BeginInit();
			this.tabPageEvent.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((ISupportInitialize)this.pictureBoxEvent).BeginInit();
			this.panel1.SuspendLayout();
			this.tabPageTodo.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			((ISupportInitialize)this.pictureBoxTodo).BeginInit();
			this.panel2.SuspendLayout();
			this.tabPageWeather.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			((ISupportInitialize)this.pictureBoxWeather).BeginInit();
			this.tabPageMotto.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			((ISupportInitialize)this.pictureBoxMotto).BeginInit();
			this.tabPageGeneral.SuspendLayout();
			this.tableLayoutPanel7.SuspendLayout();
			((ISupportInitialize)this.pictureBoxGeneral).BeginInit();
			base.SuspendLayout();
			this.tabControl.Controls.Add(this.tabPageSingleRow);
			this.tabControl.Controls.Add(this.tabPageCalendar);
			this.tabControl.Controls.Add(this.tabPageEvent);
			this.tabControl.Controls.Add(this.tabPageTodo);
			this.tabControl.Controls.Add(this.tabPageWeather);
			this.tabControl.Controls.Add(this.tabPageMotto);
			this.tabControl.Controls.Add(this.tabPageGeneral);
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Location = new Point(0, 0);
			this.tabControl.Margin = new Padding(4);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(696, 696);
			this.tabControl.TabIndex = 3;
			this.tabPageSingleRow.Controls.Add(this.tableLayoutPanel6);
			this.tabPageSingleRow.Location = new Point(4, 32);
			this.tabPageSingleRow.Margin = new Padding(4);
			this.tabPageSingleRow.Name = "tabPageSingleRow";
			this.tabPageSingleRow.Padding = new Padding(4);
			this.tabPageSingleRow.Size = new Size(688, 660);
			this.tabPageSingleRow.TabIndex = 0;
			this.tabPageSingleRow.Text = "Kalender";
			this.tabPageSingleRow.UseVisualStyleBackColor = true;
			this.tableLayoutPanel6.ColumnCount = 2;
			this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel6.Controls.Add(this.lstBoxSingleRow, 0, 0);
			this.tableLayoutPanel6.Controls.Add(this.propertyGridSingleRow, 1, 0);
			this.tableLayoutPanel6.Controls.Add(this.picBoxSingleRow, 0, 1);
			this.tableLayoutPanel6.Dock = DockStyle.Fill;
			this.tableLayoutPanel6.Location = new Point(4, 4);
			this.tableLayoutPanel6.Margin = new Padding(4);
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			this.tableLayoutPanel6.RowCount = 2;
			this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel6.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
			this.tableLayoutPanel6.Size = new Size(680, 652);
			this.tableLayoutPanel6.TabIndex = 5;
			this.lstBoxSingleRow.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.lstBoxSingleRow.FormattingEnabled = true;
			this.lstBoxSingleRow.ItemHeight = 23;
			this.lstBoxSingleRow.Location = new Point(4, 4);
			this.lstBoxSingleRow.Margin = new Padding(4);
			this.lstBoxSingleRow.Name = "lstBoxSingleRow";
			this.lstBoxSingleRow.Size = new Size(232, 349);
			this.lstBoxSingleRow.TabIndex = 4;
			this.lstBoxSingleRow.SelectedIndexChanged += new EventHandler(this.lstBoxSingleRowCalendar_SelectedIndexChanged);
			this.propertyGridSingleRow.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.propertyGridSingleRow.HelpVisible = false;
			this.propertyGridSingleRow.Location = new Point(244, 4);
			this.propertyGridSingleRow.Margin = new Padding(4);
			this.propertyGridSingleRow.Name = "propertyGridSingleRow";
			this.propertyGridSingleRow.PropertySort = PropertySort.NoSort;
			this.propertyGridSingleRow.Size = new Size(432, 350);
			this.propertyGridSingleRow.TabIndex = 3;
			this.propertyGridSingleRow.ToolbarVisible = false;
			this.picBoxSingleRow.Anchor = AnchorStyles.None;
			this.picBoxSingleRow.BackColor = Color.SteelBlue;
			this.picBoxSingleRow.BorderStyle = BorderStyle.Fixed3D;
			this.tableLayoutPanel6.SetColumnSpan(this.picBoxSingleRow, 2);
			this.picBoxSingleRow.Location = new Point(21, 415);
			this.picBoxSingleRow.Margin = new Padding(4);
			this.picBoxSingleRow.Name = "picBoxSingleRow";
			this.picBoxSingleRow.Size = new Size(638, 180);
			this.picBoxSingleRow.SizeMode = PictureBoxSizeMode.CenterImage;
			this.picBoxSingleRow.TabIndex = 2;
			this.picBoxSingleRow.TabStop = false;
			this.tabPageCalendar.Controls.Add(this.tableLayoutPanel1);
			this.tabPageCalendar.Location = new Point(4, 32);
			this.tabPageCalendar.Margin = new Padding(4);
			this.tabPageCalendar.Name = "tabPageCalendar";
			this.tabPageCalendar.Padding = new Padding(4);
			this.tabPageCalendar.Size = new Size(688, 660);
			this.tabPageCalendar.TabIndex = 0;
			this.tabPageCalendar.Text = "Kalender";
			this.tabPageCalendar.UseVisualStyleBackColor = true;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.lstBoxCalendar, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.propertyGridCalender, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.picBoxCalender, 0, 1);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(4, 4);
			this.tableLayoutPanel1.Margin = new Padding(4);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
			this.tableLayoutPanel1.Size = new Size(680, 652);
			this.tableLayoutPanel1.TabIndex = 5;
			this.lstBoxCalendar.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.lstBoxCalendar.FormattingEnabled = true;
			this.lstBoxCalendar.ItemHeight = 23;
			this.lstBoxCalendar.Location = new Point(4, 4);
			this.lstBoxCalendar.Margin = new Padding(4);
			this.lstBoxCalendar.Name = "lstBoxCalendar";
			this.lstBoxCalendar.Size = new Size(232, 349);
			this.lstBoxCalendar.TabIndex = 4;
			this.lstBoxCalendar.SelectedIndexChanged += new EventHandler(this.lstBoxCalendar_SelectedIndexChanged);
			this.propertyGridCalender.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.propertyGridCalender.HelpVisible = false;
			this.propertyGridCalender.Location = new Point(244, 4);
			this.propertyGridCalender.Margin = new Padding(4);
			this.propertyGridCalender.Name = "propertyGridCalender";
			this.propertyGridCalender.PropertySort = PropertySort.NoSort;
			this.propertyGridCalender.Size = new Size(432, 350);
			this.propertyGridCalender.TabIndex = 3;
			this.propertyGridCalender.ToolbarVisible = false;
			this.picBoxCalender.Anchor = AnchorStyles.None;
			this.picBoxCalender.BackColor = Color.SteelBlue;
			this.picBoxCalender.BorderStyle = BorderStyle.Fixed3D;
			this.tableLayoutPanel1.SetColumnSpan(this.picBoxCalender, 2);
			this.picBoxCalender.Location = new Point(21, 415);
			this.picBoxCalender.Margin = new Padding(4);
			this.picBoxCalender.Name = "picBoxCalender";
			this.picBoxCalender.Size = new Size(638, 180);
			this.picBoxCalender.SizeMode = PictureBoxSizeMode.CenterImage;
			this.picBoxCalender.TabIndex = 2;
			this.picBoxCalender.TabStop = false;
			this.tabPageEvent.Controls.Add(this.tableLayoutPanel2);
			this.tabPageEvent.Location = new Point(4, 32);
			this.tabPageEvent.Margin = new Padding(4);
			this.tabPageEvent.Name = "tabPageEvent";
			this.tabPageEvent.Padding = new Padding(4);
			this.tabPageEvent.Size = new Size(688, 660);
			this.tabPageEvent.TabIndex = 1;
			this.tabPageEvent.Text = "Ereignis";
			this.tabPageEvent.UseVisualStyleBackColor = true;
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 240f));
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 440f));
			this.tableLayoutPanel2.Controls.Add(this.pictureBoxEvent, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.lstBoxEvent, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.panel1, 1, 0);
			this.tableLayoutPanel2.Dock = DockStyle.Fill;
			this.tableLayoutPanel2.Location = new Point(4, 4);
			this.tableLayoutPanel2.Margin = new Padding(4);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 357f));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 38f));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
			this.tableLayoutPanel2.Size = new Size(680, 652);
			this.tableLayoutPanel2.TabIndex = 7;
			this.pictureBoxEvent.Anchor = AnchorStyles.None;
			this.pictureBoxEvent.BackColor = Color.SteelBlue;
			this.pictureBoxEvent.BorderStyle = BorderStyle.Fixed3D;
			this.tableLayoutPanel2.SetColumnSpan(this.pictureBoxEvent, 2);
			this.pictureBoxEvent.Location = new Point(21, 414);
			this.pictureBoxEvent.Margin = new Padding(4);
			this.pictureBoxEvent.Name = "pictureBoxEvent";
			this.pictureBoxEvent.Size = new Size(638, 180);
			this.pictureBoxEvent.TabIndex = 3;
			this.pictureBoxEvent.TabStop = false;
			this.lstBoxEvent.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.lstBoxEvent.FormattingEnabled = true;
			this.lstBoxEvent.ItemHeight = 23;
			this.lstBoxEvent.Location = new Point(4, 4);
			this.lstBoxEvent.Margin = new Padding(4);
			this.lstBoxEvent.Name = "lstBoxEvent";
			this.lstBoxEvent.Size = new Size(232, 349);
			this.lstBoxEvent.TabIndex = 5;
			this.lstBoxEvent.SelectedIndexChanged += new EventHandler(this.lstBoxEvent_SelectedIndexChanged);
			this.panel1.Controls.Add(this.propertyGridEvent);
			this.panel1.Controls.Add(this.cboBoxEvent);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(244, 4);
			this.panel1.Margin = new Padding(4);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(432, 349);
			this.panel1.TabIndex = 7;
			this.propertyGridEvent.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.propertyGridEvent.HelpVisible = false;
			this.propertyGridEvent.Location = new Point(0, 40);
			this.propertyGridEvent.Margin = new Padding(4);
			this.propertyGridEvent.Name = "propertyGridEvent";
			this.propertyGridEvent.PropertySort = PropertySort.NoSort;
			this.propertyGridEvent.Size = new Size(432, 307);
			this.propertyGridEvent.TabIndex = 0;
			this.propertyGridEvent.ToolbarVisible = false;
			this.cboBoxEvent.Dock = DockStyle.Top;
			this.cboBoxEvent.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboBoxEvent.FormattingEnabled = true;
			this.cboBoxEvent.Location = new Point(0, 0);
			this.cboBoxEvent.Margin = new Padding(4);
			this.cboBoxEvent.Name = "cboBoxEvent";
			this.cboBoxEvent.Size = new Size(432, 31);
			this.cboBoxEvent.TabIndex = 6;
			this.cboBoxEvent.SelectedIndexChanged += new EventHandler(this.cboBoxEvent_SelectedIndexChanged);
			this.tabPageTodo.Controls.Add(this.tableLayoutPanel3);
			this.tabPageTodo.Location = new Point(4, 32);
			this.tabPageTodo.Margin = new Padding(4);
			this.tabPageTodo.Name = "tabPageTodo";
			this.tabPageTodo.Padding = new Padding(4);
			this.tabPageTodo.Size = new Size(688, 660);
			this.tabPageTodo.TabIndex = 3;
			this.tabPageTodo.Text = "Aufgabe";
			this.tabPageTodo.UseVisualStyleBackColor = true;
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 240f));
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 440f));
			this.tableLayoutPanel3.Controls.Add(this.pictureBoxTodo, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.lstBoxTodo, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.panel2, 1, 0);
			this.tableLayoutPanel3.Dock = DockStyle.Fill;
			this.tableLayoutPanel3.Location = new Point(4, 4);
			this.tableLayoutPanel3.Margin = new Padding(4);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 2;
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 357f));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 8f));
			this.tableLayoutPanel3.Size = new Size(680, 652);
			this.tableLayoutPanel3.TabIndex = 11;
			this.pictureBoxTodo.Anchor = AnchorStyles.None;
			this.pictureBoxTodo.BackColor = Color.SteelBlue;
			this.pictureBoxTodo.BorderStyle = BorderStyle.Fixed3D;
			this.tableLayoutPanel3.SetColumnSpan(this.pictureBoxTodo, 2);
			this.pictureBoxTodo.Location = new Point(21, 414);
			this.pictureBoxTodo.Margin = new Padding(4);
			this.pictureBoxTodo.Name = "pictureBoxTodo";
			this.pictureBoxTodo.Size = new Size(638, 180);
			this.pictureBoxTodo.TabIndex = 8;
			this.pictureBoxTodo.TabStop = false;
			this.lstBoxTodo.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.lstBoxTodo.FormattingEnabled = true;
			this.lstBoxTodo.ItemHeight = 23;
			this.lstBoxTodo.Location = new Point(4, 4);
			this.lstBoxTodo.Margin = new Padding(4);
			this.lstBoxTodo.Name = "lstBoxTodo";
			this.lstBoxTodo.Size = new Size(232, 349);
			this.lstBoxTodo.TabIndex = 9;
			this.lstBoxTodo.SelectedIndexChanged += new EventHandler(this.lstBoxTodo_SelectedIndexChanged);
			this.panel2.Controls.Add(this.cboBoxTodo);
			this.panel2.Controls.Add(this.propertyGridTodo);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Location = new Point(244, 4);
			this.panel2.Margin = new Padding(4);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(432, 349);
			this.panel2.TabIndex = 11;
			this.cboBoxTodo.Dock = DockStyle.Top;
			this.cboBoxTodo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboBoxTodo.FormattingEnabled = true;
			this.cboBoxTodo.Location = new Point(0, 0);
			this.cboBoxTodo.Margin = new Padding(4);
			this.cboBoxTodo.Name = "cboBoxTodo";
			this.cboBoxTodo.Size = new Size(432, 31);
			this.cboBoxTodo.TabIndex = 10;
			this.cboBoxTodo.SelectedIndexChanged += new EventHandler(this.cboBoxTodo_SelectedIndexChanged);
			this.propertyGridTodo.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.propertyGridTodo.HelpVisible = false;
			this.propertyGridTodo.Location = new Point(0, 40);
			this.propertyGridTodo.Margin = new Padding(4);
			this.propertyGridTodo.Name = "propertyGridTodo";
			this.propertyGridTodo.PropertySort = PropertySort.NoSort;
			this.propertyGridTodo.Size = new Size(432, 307);
			this.propertyGridTodo.TabIndex = 7;
			this.propertyGridTodo.ToolbarVisible = false;
			this.tabPageWeather.Controls.Add(this.tableLayoutPanel4);
			this.tabPageWeather.Location = new Point(4, 32);
			this.tabPageWeather.Margin = new Padding(4);
			this.tabPageWeather.Name = "tabPageWeather";
			this.tabPageWeather.Padding = new Padding(4);
			this.tabPageWeather.Size = new Size(688, 660);
			this.tabPageWeather.TabIndex = 2;
			this.tabPageWeather.Text = "Wetter";
			this.tabPageWeather.UseVisualStyleBackColor = true;
			this.tableLayoutPanel4.ColumnCount = 2;
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel4.Controls.Add(this.listBoxWeather, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.pictureBoxWeather, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this.propertyGridWeather, 1, 0);
			this.tableLayoutPanel4.Dock = DockStyle.Fill;
			this.tableLayoutPanel4.Location = new Point(4, 4);
			this.tableLayoutPanel4.Margin = new Padding(4);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 2;
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
			this.tableLayoutPanel4.Size = new Size(680, 652);
			this.tableLayoutPanel4.TabIndex = 8;
			this.listBoxWeather.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.listBoxWeather.FormattingEnabled = true;
			this.listBoxWeather.ItemHeight = 23;
			this.listBoxWeather.Location = new Point(4, 4);
			this.listBoxWeather.Margin = new Padding(4);
			this.listBoxWeather.Name = "listBoxWeather";
			this.listBoxWeather.Size = new Size(232, 349);
			this.listBoxWeather.TabIndex = 6;
			this.listBoxWeather.SelectedIndexChanged += new EventHandler(this.listBoxWeather_SelectedIndexChanged);
			this.pictureBoxWeather.Anchor = AnchorStyles.None;
			this.pictureBoxWeather.BackColor = Color.SteelBlue;
			this.pictureBoxWeather.BorderStyle = BorderStyle.Fixed3D;
			this.tableLayoutPanel4.SetColumnSpan(this.pictureBoxWeather, 2);
			this.pictureBoxWeather.Location = new Point(22, 415);
			this.pictureBoxWeather.Margin = new Padding(4);
			this.pictureBoxWeather.Name = "pictureBoxWeather";
			this.pictureBoxWeather.Size = new Size(638, 180);
			this.pictureBoxWeather.TabIndex = 5;
			this.pictureBoxWeather.TabStop = false;
			this.propertyGridWeather.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.propertyGridWeather.HelpVisible = false;
			this.propertyGridWeather.Location = new Point(244, 4);
			this.propertyGridWeather.Margin = new Padding(4);
			this.propertyGridWeather.Name = "propertyGridWeather";
			this.propertyGridWeather.PropertySort = PropertySort.NoSort;
			this.propertyGridWeather.Size = new Size(434, 350);
			this.propertyGridWeather.TabIndex = 7;
			this.propertyGridWeather.ToolbarVisible = false;
			this.tabPageMotto.Controls.Add(this.tableLayoutPanel5);
			this.tabPageMotto.Location = new Point(4, 32);
			this.tabPageMotto.Name = "tabPageMotto";
			this.tabPageMotto.Size = new Size(688, 660);
			this.tabPageMotto.TabIndex = 4;
			this.tabPageMotto.Text = "Motto";
			this.tabPageMotto.UseVisualStyleBackColor = true;
			this.tableLayoutPanel5.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.tableLayoutPanel5.ColumnCount = 2;
			this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel5.Controls.Add(this.listBoxMotto, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this.pictureBoxMotto, 0, 1);
			this.tableLayoutPanel5.Controls.Add(this.propertyGridMotto, 1, 0);
			this.tableLayoutPanel5.Location = new Point(4, 4);
			this.tableLayoutPanel5.Margin = new Padding(4);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 2;
			this.tableLayoutPanel5.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel5.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
			this.tableLayoutPanel5.Size = new Size(680, 652);
			this.tableLayoutPanel5.TabIndex = 9;
			this.listBoxMotto.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.listBoxMotto.FormattingEnabled = true;
			this.listBoxMotto.ItemHeight = 23;
			this.listBoxMotto.Location = new Point(4, 4);
			this.listBoxMotto.Margin = new Padding(4);
			this.listBoxMotto.Name = "listBoxMotto";
			this.listBoxMotto.Size = new Size(232, 349);
			this.listBoxMotto.TabIndex = 6;
			this.listBoxMotto.SelectedIndexChanged += new EventHandler(this.listBoxMotto_SelectedIndexChanged);
			this.pictureBoxMotto.Anchor = AnchorStyles.None;
			this.pictureBoxMotto.BackColor = Color.SteelBlue;
			this.pictureBoxMotto.BorderStyle = BorderStyle.Fixed3D;
			this.tableLayoutPanel5.SetColumnSpan(this.pictureBoxMotto, 2);
			this.pictureBoxMotto.Location = new Point(26, 415);
			this.pictureBoxMotto.Margin = new Padding(4);
			this.pictureBoxMotto.Name = "pictureBoxMotto";
			this.pictureBoxMotto.Size = new Size(638, 180);
			this.pictureBoxMotto.TabIndex = 5;
			this.pictureBoxMotto.TabStop = false;
			this.propertyGridMotto.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.propertyGridMotto.HelpVisible = false;
			this.propertyGridMotto.Location = new Point(244, 4);
			this.propertyGridMotto.Margin = new Padding(4);
			this.propertyGridMotto.Name = "propertyGridMotto";
			this.propertyGridMotto.PropertySort = PropertySort.NoSort;
			this.propertyGridMotto.Size = new Size(442, 350);
			this.propertyGridMotto.TabIndex = 7;
			this.propertyGridMotto.ToolbarVisible = false;
			this.tabPageGeneral.Controls.Add(this.tableLayoutPanel7);
			this.tabPageGeneral.Location = new Point(4, 32);
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.Size = new Size(688, 660);
			this.tabPageGeneral.TabIndex = 5;
			this.tabPageGeneral.Text = "侧边栏";
			this.tabPageGeneral.UseVisualStyleBackColor = true;
			this.tableLayoutPanel7.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.tableLayoutPanel7.ColumnCount = 2;
			this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel7.Controls.Add(this.listBoxGeneral, 0, 0);
			this.tableLayoutPanel7.Controls.Add(this.pictureBoxGeneral, 0, 1);
			this.tableLayoutPanel7.Controls.Add(this.propertyGridGeneral, 1, 0);
			this.tableLayoutPanel7.Location = new Point(4, 4);
			this.tableLayoutPanel7.Margin = new Padding(4);
			this.tableLayoutPanel7.Name = "tableLayoutPanel7";
			this.tableLayoutPanel7.RowCount = 2;
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
			this.tableLayoutPanel7.Size = new Size(680, 652);
			this.tableLayoutPanel7.TabIndex = 9;
			this.listBoxGeneral.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.listBoxGeneral.FormattingEnabled = true;
			this.listBoxGeneral.ItemHeight = 23;
			this.listBoxGeneral.Location = new Point(4, 4);
			this.listBoxGeneral.Margin = new Padding(4);
			this.listBoxGeneral.Name = "listBoxGeneral";
			this.listBoxGeneral.Size = new Size(232, 349);
			this.listBoxGeneral.TabIndex = 6;
			this.listBoxGeneral.SelectedIndexChanged += new EventHandler(this.listBoxGeneral_SelectedIndexChanged);
			this.pictureBoxGeneral.Anchor = AnchorStyles.None;
			this.pictureBoxGeneral.BackColor = Color.SteelBlue;
			this.pictureBoxGeneral.BorderStyle = BorderStyle.Fixed3D;
			this.tableLayoutPanel7.SetColumnSpan(this.pictureBoxGeneral, 2);
			this.pictureBoxGeneral.Location = new Point(26, 415);
			this.pictureBoxGeneral.Margin = new Padding(4);
			this.pictureBoxGeneral.Name = "pictureBoxGeneral";
			this.pictureBoxGeneral.Size = new Size(638, 180);
			this.pictureBoxGeneral.TabIndex = 5;
			this.pictureBoxGeneral.TabStop = false;
			this.propertyGridGeneral.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.propertyGridGeneral.HelpVisible = false;
			this.propertyGridGeneral.Location = new Point(244, 4);
			this.propertyGridGeneral.Margin = new Padding(4);
			this.propertyGridGeneral.Name = "propertyGridGeneral";
			this.propertyGridGeneral.PropertySort = PropertySort.NoSort;
			this.propertyGridGeneral.Size = new Size(442, 350);
			this.propertyGridGeneral.TabIndex = 7;
			this.propertyGridGeneral.ToolbarVisible = false;
			this.btnApply.Location = new Point(570, 652);
			this.btnApply.Margin = new Padding(4);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new Size(112, 34);
			this.btnApply.TabIndex = 6;
			this.btnApply.Text = "&Anwenden";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new EventHandler(this.btnApply_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(448, 652);
			this.btnCancel.Margin = new Padding(4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(112, 34);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "&Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.btnOk.Location = new Point(327, 652);
			this.btnOk.Margin = new Padding(4);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(112, 34);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "&OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.buttonDefault.Location = new Point(30, 652);
			this.buttonDefault.Margin = new Padding(4);
			this.buttonDefault.Name = "buttonDefault";
			this.buttonDefault.Size = new Size(112, 34);
			this.buttonDefault.TabIndex = 7;
			this.buttonDefault.Text = "Standard";
			this.buttonDefault.UseVisualStyleBackColor = true;
			this.buttonDefault.Click += new EventHandler(this.buttonDefault_Click);
			base.AcceptButton = this.btnOk;
			base.AutoScaleDimensions = new SizeF(144f, 144f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new Size(696, 696);
			base.Controls.Add(this.buttonDefault);
			base.Controls.Add(this.btnApply);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOk);
			base.Controls.Add(this.tabControl);
			this.Font = new Font("微软雅黑", 8.25f);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Margin = new Padding(4);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormSkinEdit";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Skin";
			base.FormClosing += new FormClosingEventHandler(this.FormSkinEdit_FormClosing);
			base.Load += new EventHandler(this.FormSkinEdit_Load);
			this.tabControl.ResumeLayout(false);
			this.tabPageSingleRow.ResumeLayout(false);
			this.tableLayoutPanel6.ResumeLayout(false);
			((ISupportInitialize)this.picBoxSingleRow).EndInit();
			this.tabPageCalendar.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			((ISupportInitialize)this.picBoxCalender).EndInit();
			this.tabPageEvent.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			((ISupportInitialize)this.pictureBoxEvent).EndInit();
			this.panel1.ResumeLayout(false);
			this.tabPageTodo.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			((ISupportInitialize)this.pictureBoxTodo).EndInit();
			this.panel2.ResumeLayout(false);
			this.tabPageWeather.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			((ISupportInitialize)this.pictureBoxWeather).EndInit();
			this.tabPageMotto.ResumeLayout(false);
			this.tableLayoutPanel5.ResumeLayout(false);
			((ISupportInitialize)this.pictureBoxMotto).EndInit();
			this.tabPageGeneral.ResumeLayout(false);
			this.tableLayoutPanel7.ResumeLayout(false);
			((ISupportInitialize)this.pictureBoxGeneral).EndInit();
			base.ResumeLayout(false);
		}
		/// <summary>
		/// Builds the event tab's editors, tagged "event" so they report to EventAttrChanged, and
		/// clears EventChanged. The text and picture header editors both read the same header
		/// object.
		/// </summary>
		private void InitEventProperty(EventForm eventForm)
		{
			this.EventChanged = false;
			this.customerTxtHeader = new CustomerTxtHeader(this, "event", eventForm.ObjHeader);
			this.customerPicHeader = new CustomerPicHeader(this, "event", eventForm.ObjHeader);
			this.customereBackgrd = new CustomerBackgrd(this, eventForm.ObjBackground, "event");
			// The list and date fonts are each wrapped in a new CalendarForm.WeekDay so the shared
			// CustomFont editor can take them.
			this.customerText = new CustomFont(this, new CalendarForm.WeekDay(eventForm.ObjEventList.Font), "eventText");
			this.customerTextDate = new CustomFont(this, new CalendarForm.WeekDay(eventForm.ObjEventDay.Font), "eventTextDate");
			this.customerAddIconEvent = new FormSkinEdit.CustomerAddBtn(this, eventForm.ObjAddBtn, "event");
			this.customerMenuBtnEvent = new CustomerMenuBtn(this, eventForm.ObjMenuBtn, "event");
			this.customerExitBtnEvent = new CustomerExitBtn(this, eventForm.ObjCloseBtn, "event");
			// The combo box is set first. Its change handler then runs while the list index is
			// still -1, which the display methods ignore. Setting the list index next draws the
			// header.
			this.cboBoxEvent.SelectedIndex = 1;
			this.lstBoxEvent.SelectedIndex = 0;
		}
		/// <summary>
		/// Any style other than "event" is treated as the to-do tab. Both branches hide that tab's
		/// combo box and let the grid fill its panel.
		/// </summary>
		private void SetCboLocation(bool visual, string style)
		{
			if (style == "event")
			{
				this.cboBoxEvent.Visible = false;
				this.propertyGridEvent.Dock = DockStyle.Fill;
				return;
			}
			this.cboBoxTodo.Visible = false;
			this.propertyGridTodo.Dock = DockStyle.Fill;
		}
		/// <summary>
		/// For the header, the combo box picks between the text editor (index 1) and the picture
		/// editor (any other index). The text and date entries always use their font editors.
		/// </summary>
		private void DisplayEventProperty(FormSkinEdit.EventPropertyType type)
		{
			switch (type)
			{
			case FormSkinEdit.EventPropertyType.Header:
				this.SetCboLocation(true, "event");
				if (this.cboBoxEvent.SelectedIndex == 1)
				{
					this.propertyGridEvent.SelectedObject = this.customerTxtHeader.GetProperties();
					return;
				}
				this.propertyGridEvent.SelectedObject = this.customerPicHeader.GetProperties();
				return;
			case FormSkinEdit.EventPropertyType.Text:
				this.SetCboLocation(false, "event");
				this.propertyGridEvent.SelectedObject = this.customerText.GetProperties();
				return;
			case FormSkinEdit.EventPropertyType.TextDate:
				this.SetCboLocation(false, "event");
				this.propertyGridEvent.SelectedObject = this.customerTextDate.GetProperties();
				return;
			default:
				return;
			}
		}
		/// <summary>
		/// No guard for -1 is needed here: a cast of -1 matches no case, and both display methods
		/// return through their default branch.
		/// </summary>
		private void lstBoxEvent_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.DisplayEventProperty((FormSkinEdit.EventPropertyType)this.lstBoxEvent.SelectedIndex);
			this.DisplayEventSamples((FormSkinEdit.EventPropertyType)this.lstBoxEvent.SelectedIndex);
		}
		/// <summary>
		/// Switching between picture and text header re-displays the currently selected list entry,
		/// so the grid and preview follow the combo box.
		/// </summary>
		private void cboBoxEvent_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.DisplayEventProperty((FormSkinEdit.EventPropertyType)this.lstBoxEvent.SelectedIndex);
			this.DisplayEventSamples((FormSkinEdit.EventPropertyType)this.lstBoxEvent.SelectedIndex);
		}
		/// <summary>
		/// The header preview follows the same combo choice as the grid: the font sample for the
		/// text header, the image file for the picture header.
		/// </summary>
		private void DisplayEventSamples(FormSkinEdit.EventPropertyType type)
		{
			switch (type)
			{
			case FormSkinEdit.EventPropertyType.Header:
				if (this.cboBoxEvent.SelectedIndex == 1)
				{
					this.DrawFontSamples(this.pictureBoxEvent, this.customerTxtHeader.Font, this.customerTxtHeader.Color, false);
					return;
				}
				this.DrawImgSamples(this.pictureBoxEvent, this.customerPicHeader.Picture);
				return;
			case FormSkinEdit.EventPropertyType.Text:
				this.DrawFontSamples(this.pictureBoxEvent, this.customerText.Font, this.customerText.Color, false);
				return;
			case FormSkinEdit.EventPropertyType.TextDate:
				this.DrawFontSamples(this.pictureBoxEvent, this.customerTextDate.Font, this.customerTextDate.Color, false);
				return;
			default:
				return;
			}
		}
		/// <summary>
		/// Copies the event background, add-button, menu-button and close-button pictures into the
		/// skin folder as GetCalendarAttr does, then builds a new EventForm from the editors.
		/// </summary>
		private EventForm GetEventAttr()
		{
			try
			{
				if (this.customereBackgrd.BackgroundPicture != null && this.customereBackgrd.BackgroundPicture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customereBackgrd.BackgroundPicture))
				{
					if (this.customereBackgrd.BackgroundPicture != this.StrSkinPath + Path.GetFileName(this.customereBackgrd.BackgroundPicture))
					{
						File.Copy(this.customereBackgrd.BackgroundPicture, this.StrSkinPath + Path.GetFileName(this.customereBackgrd.BackgroundPicture), true);
					}
					this.customereBackgrd.BackgroundPicture = Path.GetFileName(this.customereBackgrd.BackgroundPicture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				// The add-button picture goes through the same copy-and-shorten step, using the
				// AddButton name of the event tab's CustomerAddBtn.
				if (this.customerAddIconEvent.AddButton != null && this.customerAddIconEvent.AddButton.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerAddIconEvent.AddButton))
				{
					if (this.customerAddIconEvent.AddButton != this.StrSkinPath + Path.GetFileName(this.customerAddIconEvent.AddButton))
					{
						File.Copy(this.customerAddIconEvent.AddButton, this.StrSkinPath + Path.GetFileName(this.customerAddIconEvent.AddButton), true);
					}
					this.customerAddIconEvent.AddButton = Path.GetFileName(this.customerAddIconEvent.AddButton);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.customerMenuBtnEvent.Picture != null && this.customerMenuBtnEvent.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerMenuBtnEvent.Picture))
				{
					if (this.customerMenuBtnEvent.Picture != this.StrSkinPath + Path.GetFileName(this.customerMenuBtnEvent.Picture))
					{
						File.Copy(this.customerMenuBtnEvent.Picture, this.StrSkinPath + Path.GetFileName(this.customerMenuBtnEvent.Picture), true);
					}
					this.customerMenuBtnEvent.Picture = Path.GetFileName(this.customerMenuBtnEvent.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.customerExitBtnEvent.Picture != null && this.customerExitBtnEvent.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerExitBtnEvent.Picture))
				{
					if (this.customerExitBtnEvent.Picture != this.StrSkinPath + Path.GetFileName(this.customerExitBtnEvent.Picture))
					{
						File.Copy(this.customerExitBtnEvent.Picture, this.StrSkinPath + Path.GetFileName(this.customerExitBtnEvent.Picture), true);
					}
					this.customerExitBtnEvent.Picture = Path.GetFileName(this.customerExitBtnEvent.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			// The header takes its bitmap from the picture editor but its offset and font from the
			// text editor, so both header styles are stored together.
			EventForm eventForm = new EventForm
			{
				ObjHeader = 
				{
					Bitmap = this.customerPicHeader.Picture,
					Offset = this.customerTxtHeader.Location,
					Font = 
					{
						FontName = this.customerTxtHeader.Font.Name,
						Size = (int)this.customerTxtHeader.Font.Size,
						Style = (int)this.customerTxtHeader.Font.Style
					}
				}
			};
			eventForm.ObjHeader.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerTxtHeader.Color.A, this.customerTxtHeader.Color.R, this.customerTxtHeader.Color.G, this.customerTxtHeader.Color.B);
			// The header text comes from the text header editor.
			eventForm.ObjHeader.Text = this.customerTxtHeader.Text;
			eventForm.ObjBackground.Bitmap = this.customereBackgrd.BackgroundPicture;
			eventForm.ObjBackground.Offset = this.customereBackgrd.Location;
			eventForm.ObjBackground.Width = this.customereBackgrd.Width;
			eventForm.ObjBackground.Height = this.customereBackgrd.Height;
			eventForm.ObjBackground.MarginLeft = this.customereBackgrd.LeftMargin;
			eventForm.ObjBackground.MarginTop = this.customereBackgrd.TopMargin;
			eventForm.ObjBackground.MarginRight = this.customereBackgrd.RightMargin;
			eventForm.ObjBackground.MarginBottom = this.customereBackgrd.BottomMargin;
			// The event background also stores a maximum text width, which the calendar
			// backgrounds do not.
			eventForm.ObjBackground.TextMaxWidth = this.customereBackgrd.TextMaxWidth;
			eventForm.ObjBackground.BottomPadding = this.customereBackgrd.BottomPadding;
			eventForm.ObjEventList.Font.FontName = this.customerText.Font.Name;
			eventForm.ObjEventList.Font.Size = (int)this.customerText.Font.Size;
			eventForm.ObjEventList.Font.Style = (int)this.customerText.Font.Style;
			eventForm.ObjEventList.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerText.Color.A, this.customerText.Color.R, this.customerText.Color.G, this.customerText.Color.B);
			eventForm.ObjEventDay.Font.FontName = this.customerTextDate.Font.Name;
			eventForm.ObjEventDay.Font.Size = (int)this.customerTextDate.Font.Size;
			eventForm.ObjEventDay.Font.Style = (int)this.customerTextDate.Font.Style;
			eventForm.ObjEventDay.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerTextDate.Color.A, this.customerTextDate.Color.R, this.customerTextDate.Color.G, this.customerTextDate.Color.B);
			eventForm.ObjAddBtn.Img = this.customerAddIconEvent.AddButton;
			eventForm.ObjAddBtn.Width = this.customerAddIconEvent.Width;
			eventForm.ObjAddBtn.Height = this.customerAddIconEvent.Height;
			eventForm.ObjMenuBtn.Width = this.customerMenuBtnEvent.Width;
			eventForm.ObjMenuBtn.Height = this.customerMenuBtnEvent.Height;
			eventForm.ObjMenuBtn.Img = this.customerMenuBtnEvent.Picture;
			eventForm.ObjCloseBtn.Width = this.customerExitBtnEvent.Width;
			eventForm.ObjCloseBtn.Height = this.customerExitBtnEvent.Height;
			eventForm.ObjCloseBtn.Img = this.customerExitBtnEvent.Picture;
			return eventForm;
		}
		/// <summary>
		/// Called by the event editors after an edit. It redraws the preview for that part, marks
		/// the event section for storing and enables Apply.
		/// </summary>
		public void EventAttrChanged(FormSkinEdit.EventPropertyType type)
		{
			this.DisplayEventSamples(type);
			this.EventChanged = true;
			this.btnApply.Enabled = true;
		}
		/// <summary>
		/// Creates the sidebar editor from the skin's GeneralForm and selects the only list entry,
		/// which shows the grid and preview.
		/// </summary>
		private void InitGeneralProperty(GeneralForm generalForm)
		{
			this.GeneralChanged = false;
			this.customerGeneral = new FormSkinEdit.CustomerGeneral(this, generalForm);
			this.listBoxGeneral.SelectedIndex = 0;
		}
		/// <summary>
		/// A -1 index from clearing the list matches no GeneralPropertyType value and is ignored by
		/// both display methods.
		/// </summary>
		private void listBoxGeneral_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.DisplayGeneralProperty((FormSkinEdit.GeneralPropertyType)this.listBoxGeneral.SelectedIndex);
			this.DisplayGeneralSamples((FormSkinEdit.GeneralPropertyType)this.listBoxGeneral.SelectedIndex);
		}
		/// <summary>
		/// Rebuilds the grid from a fresh GetProperties call, so it shows the editor's current
		/// values.
		/// </summary>
		private void DisplayGeneralProperty(FormSkinEdit.GeneralPropertyType type)
		{
			if (type == FormSkinEdit.GeneralPropertyType.Basic)
			{
				this.propertyGridGeneral.SelectedObject = this.customerGeneral.GetProperties();
			}
		}
		/// <summary>
		/// Fills the sidebar preview with the background colour and draws a dividing line across
		/// its middle in the lines colour.
		/// </summary>
		private void DisplayGeneralSamples(FormSkinEdit.GeneralPropertyType type)
		{
			if (type == FormSkinEdit.GeneralPropertyType.Basic)
			{
				Bitmap bitmap = new Bitmap(this.pictureBoxGeneral.Width, this.pictureBoxGeneral.Height);
				Graphics graphics = Graphics.FromImage(bitmap);
				graphics.Clear(this.customerGeneral.Background);
				Pen pen = new Pen(this.customerGeneral.Lines);
				// The line runs the full width at half the bitmap height; for a 180-pixel-high box
				// that is y = 90.
				graphics.DrawLine(pen, 0, bitmap.Height / 2, bitmap.Width, bitmap.Height / 2);
				pen.Dispose();
				graphics.Dispose();
				this.pictureBoxGeneral.Image = bitmap;
			}
		}
		/// <summary>
		/// Called from CustomerGeneral's setters. It redraws the sidebar preview, marks the section
		/// for storing and enables Apply.
		/// </summary>
		public void GeneralAttrChanged(FormSkinEdit.GeneralPropertyType type)
		{
			this.DisplayGeneralSamples(type);
			this.GeneralChanged = true;
			this.btnApply.Enabled = true;
		}
		/// <summary>
		/// Builds a new GeneralForm, writing both colours in the "$" hex form used throughout this
		/// file and copying the width unchanged.
		/// </summary>
		public GeneralForm GetGeneralAttr()
		{
			GeneralForm generalForm = new GeneralForm();
			generalForm.Background = "$" + ImageProcessing.WriteHexString(this.customerGeneral.Background.A, this.customerGeneral.Background.R, this.customerGeneral.Background.G, this.customerGeneral.Background.B);
			generalForm.Lines = "$" + ImageProcessing.WriteHexString(this.customerGeneral.Lines.A, this.customerGeneral.Lines.R, this.customerGeneral.Lines.G, this.customerGeneral.Lines.B);
			generalForm.Width = this.customerGeneral.Width;
			return generalForm;
		}
		/// <summary>
		/// Creates the motto editor from the skin's MottoForm, clears MottoChanged and selects the
		/// single list entry to fill the grid and preview.
		/// </summary>
		private void InitMottoProperty(MottoForm mottoForm)
		{
			this.MottoChanged = false;
			this.customerMotto = new FormSkinEdit.CustomerMotto(this, mottoForm);
			this.listBoxMotto.SelectedIndex = 0;
		}
		private void listBoxMotto_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.DisplayMottoProperty((FormSkinEdit.MottoPropertyType)this.listBoxMotto.SelectedIndex);
			this.DisplayMottoSamples((FormSkinEdit.MottoPropertyType)this.listBoxMotto.SelectedIndex);
		}
		private void DisplayMottoProperty(FormSkinEdit.MottoPropertyType type)
		{
			if (type == FormSkinEdit.MottoPropertyType.Basic)
			{
				this.propertyGridMotto.SelectedObject = this.customerMotto.GetProperties();
			}
		}
		/// <summary>
		/// The motto preview honours its shadow setting, as the calendar day preview does.
		/// </summary>
		private void DisplayMottoSamples(FormSkinEdit.MottoPropertyType type)
		{
			if (type == FormSkinEdit.MottoPropertyType.Basic)
			{
				this.DrawFontSamples(this.pictureBoxMotto, this.customerMotto.Font, this.customerMotto.Color, this.customerMotto.Shadow);
			}
		}
		/// <summary>
		/// Called from CustomerMotto's setters. It redraws the motto preview, marks the motto
		/// section for storing and enables Apply.
		/// </summary>
		public void MottoAttrChanged(FormSkinEdit.MottoPropertyType type)
		{
			this.DisplayMottoSamples(type);
			this.MottoChanged = true;
			this.btnApply.Enabled = true;
		}
		/// <summary>
		/// Builds a new MottoForm with its own CFont, reversing the conversion in CustomerMotto's
		/// constructor.
		/// </summary>
		public MottoForm GetMottoAttr()
		{
			MottoForm mottoForm = new MottoForm();
			mottoForm.Width = this.customerMotto.Width;
			mottoForm.Height = this.customerMotto.Height;
			mottoForm.Font = new CFont();
			mottoForm.Font.FontName = this.customerMotto.Font.Name;
			// The FontStyle flags are stored as their number (bold italic becomes 3), and the size
			// is truncated by the int cast, so 10.5 points becomes 10.
			mottoForm.Font.Style = (int)this.customerMotto.Font.Style;
			mottoForm.Font.Size = (int)this.customerMotto.Font.Size;
			mottoForm.Font.Shadow = this.customerMotto.Shadow;
			mottoForm.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerMotto.Color.A, this.customerMotto.Color.R, this.customerMotto.Color.G, this.customerMotto.Color.B);
			return mottoForm;
		}
		private void InitTodoProperty(TodoForm todoForm)
		{
			this.TodoChanged = false;
			this.customerTxtHeaderTodo = new CustomerTxtHeader(this, "todo", todoForm.ObjHeader);
			this.customerPicHeaderTodo = new CustomerPicHeader(this, "todo", todoForm.ObjHeader);
			this.customereBackgrdTodo = new CustomerBackgrd(this, todoForm.ObjBackground, "todo");
			this.customerTextTodo = new CustomFont(this, new CalendarForm.WeekDay(todoForm.ObjEventList.Font), "todoText");
			this.customerTextDateTodo = new CustomFont(this, new CalendarForm.WeekDay(todoForm.ObjEventDay.Font), "todoTextDate");
			this.customerPreBtnt = new FormSkinEdit.CustomerPreBtnT(this, todoForm.ObjPreBtn);
			this.customerNxtBtnt = new FormSkinEdit.CustomerNxtBtnT(this, todoForm.ObjNxtBtn);
			this.customerAddIconTodo = new FormSkinEdit.CustomerAddBtn(this, todoForm.ObjAddBtn, "todo");
			this.customerMenuBtnTodo = new CustomerMenuBtn(this, todoForm.ObjMenuBtn, "todo");
			this.customerExitBtnTodo = new CustomerExitBtn(this, todoForm.ObjCloseBtn, "todo");
			this.cboBoxTodo.SelectedIndex = 1;
			this.lstBoxTodo.SelectedIndex = 0;
		}
		private void SetCboLocationTodo(bool visual)
		{
			this.cboBoxTodo.Visible = false;
			this.propertyGridTodo.Location = new Point(169, 7);
			this.propertyGridTodo.Height = 231;
		}
		/// <summary>
		/// Same choice as DisplayEventProperty, applied to the to-do tab's grid and editors.
		/// </summary>
		private void DisplayTodoProperty(FormSkinEdit.TodoPropertyType type)
		{
			switch (type)
			{
			case FormSkinEdit.TodoPropertyType.Header:
				this.SetCboLocation(true, "todo");
				if (this.cboBoxTodo.SelectedIndex == 1)
				{
					this.propertyGridTodo.SelectedObject = this.customerTxtHeaderTodo.GetProperties();
					return;
				}
				this.propertyGridTodo.SelectedObject = this.customerPicHeaderTodo.GetProperties();
				return;
			case FormSkinEdit.TodoPropertyType.Text:
				this.SetCboLocation(false, "todo");
				this.propertyGridTodo.SelectedObject = this.customerTextTodo.GetProperties();
				return;
			case FormSkinEdit.TodoPropertyType.TextDate:
				this.SetCboLocation(false, "todo");
				this.propertyGridTodo.SelectedObject = this.customerTextDateTodo.GetProperties();
				return;
			default:
				return;
			}
		}
		private void lstBoxTodo_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.DisplayTodoProperty((FormSkinEdit.TodoPropertyType)this.lstBoxTodo.SelectedIndex);
			this.DisplayTodoSamples((FormSkinEdit.TodoPropertyType)this.lstBoxTodo.SelectedIndex);
		}
		/// <summary>
		/// Re-displays the selected to-do entry when the header style changes, so grid and preview
		/// follow the combo box.
		/// </summary>
		private void cboBoxTodo_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.DisplayTodoProperty((FormSkinEdit.TodoPropertyType)this.lstBoxTodo.SelectedIndex);
			this.DisplayTodoSamples((FormSkinEdit.TodoPropertyType)this.lstBoxTodo.SelectedIndex);
		}
		/// <summary>
		/// Draws the to-do preview: the header follows the combo choice, and the text and date
		/// entries use their font samples.
		/// </summary>
		private void DisplayTodoSamples(FormSkinEdit.TodoPropertyType type)
		{
			switch (type)
			{
			case FormSkinEdit.TodoPropertyType.Header:
				if (this.cboBoxTodo.SelectedIndex == 1)
				{
					this.DrawFontSamples(this.pictureBoxTodo, this.customerTxtHeaderTodo.Font, this.customerTxtHeaderTodo.Color, false);
					return;
				}
				this.DrawImgSamples(this.pictureBoxTodo, this.customerPicHeaderTodo.Picture);
				return;
			case FormSkinEdit.TodoPropertyType.Text:
				this.DrawFontSamples(this.pictureBoxTodo, this.customerTextTodo.Font, this.customerTextTodo.Color, false);
				return;
			case FormSkinEdit.TodoPropertyType.TextDate:
				this.DrawFontSamples(this.pictureBoxTodo, this.customerTextDateTodo.Font, this.customerTextDateTodo.Color, false);
				return;
			default:
				return;
			}
		}
		private TodoForm GetTodoAttr()
		{
			try
			{
				if (this.customereBackgrdTodo.BackgroundPicture != null && this.customereBackgrdTodo.BackgroundPicture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customereBackgrdTodo.BackgroundPicture))
				{
					if (this.customereBackgrdTodo.BackgroundPicture != this.StrSkinPath + Path.GetFileName(this.customereBackgrdTodo.BackgroundPicture))
					{
						File.Copy(this.customereBackgrdTodo.BackgroundPicture, this.StrSkinPath + Path.GetFileName(this.customereBackgrdTodo.BackgroundPicture), true);
					}
					this.customereBackgrdTodo.BackgroundPicture = Path.GetFileName(this.customereBackgrdTodo.BackgroundPicture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			// A copy failure in either of the two images ends the method with the exception and
			// stores nothing.
			try
			{
				if (this.customerNxtBtnt.Enabled != null && this.customerNxtBtnt.Enabled.Trim().Length != 0 && File.Exists(this.customerNxtBtnt.Enabled))
				{
					if (this.customerNxtBtnt.Enabled != this.StrSkinPath + Path.GetFileName(this.customerNxtBtnt.Enabled))
					{
						File.Copy(this.customerNxtBtnt.Enabled, this.StrSkinPath + Path.GetFileName(this.customerNxtBtnt.Enabled), true);
					}
					this.customerNxtBtnt.Enabled = Path.GetFileName(this.customerNxtBtnt.Enabled);
				}
				if (this.customerNxtBtnt.Disabled != null && this.customerNxtBtnt.Disabled.Trim().Length != 0 && File.Exists(this.customerNxtBtnt.Disabled))
				{
					if (this.customerNxtBtnt.Disabled != this.StrSkinPath + Path.GetFileName(this.customerNxtBtnt.Disabled))
					{
						File.Copy(this.customerNxtBtnt.Disabled, this.StrSkinPath + Path.GetFileName(this.customerNxtBtnt.Disabled), true);
					}
					this.customerNxtBtnt.Disabled = Path.GetFileName(this.customerNxtBtnt.Disabled);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.customerPreBtnt.Enabled != null && this.customerPreBtnt.Enabled.Trim().Length != 0 && File.Exists(this.customerPreBtnt.Enabled))
				{
					if (this.customerPreBtnt.Enabled != this.StrSkinPath + Path.GetFileName(this.customerPreBtnt.Enabled))
					{
						File.Copy(this.customerPreBtnt.Enabled, this.StrSkinPath + Path.GetFileName(this.customerPreBtnt.Enabled), true);
					}
					this.customerPreBtnt.Enabled = Path.GetFileName(this.customerPreBtnt.Enabled);
				}
				if (this.customerPreBtnt.Disabled != null && this.customerPreBtnt.Disabled.Trim().Length != 0 && File.Exists(this.customerPreBtnt.Disabled))
				{
					if (this.customerPreBtnt.Disabled != this.StrSkinPath + Path.GetFileName(this.customerPreBtnt.Disabled))
					{
						File.Copy(this.customerPreBtnt.Disabled, this.StrSkinPath + Path.GetFileName(this.customerPreBtnt.Disabled), true);
					}
					this.customerPreBtnt.Disabled = Path.GetFileName(this.customerPreBtnt.Disabled);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.customerAddIconTodo.AddButton != null && this.customerAddIconTodo.AddButton.Trim().Length != 0 && File.Exists(this.customerAddIconTodo.AddButton))
				{
					if (this.customerAddIconTodo.AddButton != this.StrSkinPath + Path.GetFileName(this.customerAddIconTodo.AddButton))
					{
						File.Copy(this.customerAddIconTodo.AddButton, this.StrSkinPath + Path.GetFileName(this.customerAddIconTodo.AddButton), true);
					}
					this.customerAddIconTodo.AddButton = Path.GetFileName(this.customerAddIconTodo.AddButton);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.customerMenuBtnTodo.Picture != null && this.customerMenuBtnTodo.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerMenuBtnTodo.Picture))
				{
					if (this.customerMenuBtnTodo.Picture != this.StrSkinPath + Path.GetFileName(this.customerMenuBtnTodo.Picture))
					{
						File.Copy(this.customerMenuBtnTodo.Picture, this.StrSkinPath + Path.GetFileName(this.customerMenuBtnTodo.Picture), true);
					}
					this.customerMenuBtnTodo.Picture = Path.GetFileName(this.customerMenuBtnTodo.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.customerExitBtnTodo.Picture != null && this.customerExitBtnTodo.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerExitBtnTodo.Picture))
				{
					if (this.customerExitBtnTodo.Picture != this.StrSkinPath + Path.GetFileName(this.customerExitBtnTodo.Picture))
					{
						File.Copy(this.customerExitBtnTodo.Picture, this.StrSkinPath + Path.GetFileName(this.customerExitBtnTodo.Picture), true);
					}
					this.customerExitBtnTodo.Picture = Path.GetFileName(this.customerExitBtnTodo.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			TodoForm todoForm = new TodoForm();
			todoForm.ObjHeader.Bitmap = this.customerPicHeaderTodo.Picture;
			// The stored header offset depends on the combo box: the picture header's location at
			// index 0, the text header's location otherwise.
			if (this.cboBoxTodo.SelectedIndex == 0)
			{
				todoForm.ObjHeader.Offset = this.customerPicHeaderTodo.Location;
			}
			else
			{
				todoForm.ObjHeader.Offset = this.customerTxtHeaderTodo.Location;
			}
			todoForm.ObjHeader.Font.FontName = this.customerTxtHeaderTodo.Font.Name;
			todoForm.ObjHeader.Font.Size = (int)this.customerTxtHeaderTodo.Font.Size;
			todoForm.ObjHeader.Font.Style = (int)this.customerTxtHeaderTodo.Font.Style;
			todoForm.ObjHeader.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerTxtHeaderTodo.Color.A, this.customerTxtHeaderTodo.Color.R, this.customerTxtHeaderTodo.Color.G, this.customerTxtHeaderTodo.Color.B);
			todoForm.ObjHeader.Text = this.customerTxtHeaderTodo.Text;
			todoForm.ObjBackground.Bitmap = this.customereBackgrdTodo.BackgroundPicture;
			todoForm.ObjBackground.Offset = this.customereBackgrdTodo.Location;
			todoForm.ObjBackground.Width = this.customereBackgrdTodo.Width;
			todoForm.ObjBackground.Height = this.customereBackgrdTodo.Height;
			todoForm.ObjBackground.MarginLeft = this.customereBackgrdTodo.LeftMargin;
			todoForm.ObjBackground.MarginTop = this.customereBackgrdTodo.TopMargin;
			todoForm.ObjBackground.MarginRight = this.customereBackgrdTodo.RightMargin;
			todoForm.ObjBackground.MarginBottom = this.customereBackgrdTodo.BottomMargin;
			todoForm.ObjBackground.TextMaxWidth = this.customereBackgrdTodo.TextMaxWidth;
			todoForm.ObjBackground.BottomPadding = this.customereBackgrdTodo.BottomPadding;
			todoForm.ObjEventList.Font.FontName = this.customerTextTodo.Font.Name;
			todoForm.ObjEventList.Font.Size = (int)this.customerTextTodo.Font.Size;
			todoForm.ObjEventList.Font.Style = (int)this.customerTextTodo.Font.Style;
			todoForm.ObjEventList.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerTextTodo.Color.A, this.customerTextTodo.Color.R, this.customerTextTodo.Color.G, this.customerTextTodo.Color.B);
			todoForm.ObjEventDay.Font.FontName = this.customerTextDateTodo.Font.Name;
			todoForm.ObjEventDay.Font.Size = (int)this.customerTextDateTodo.Font.Size;
			todoForm.ObjEventDay.Font.Style = (int)this.customerTextDateTodo.Font.Style;
			todoForm.ObjEventDay.Font.Color = "$" + ImageProcessing.WriteHexString(this.customerTextDateTodo.Color.A, this.customerTextDateTodo.Color.R, this.customerTextDateTodo.Color.G, this.customerTextDateTodo.Color.B);
			// Each of these buttons stores both an enabled (Img) and a disabled (ImgD) picture
			// name.
			todoForm.ObjPreBtn.Img = this.customerPreBtnt.Enabled;
			todoForm.ObjPreBtn.ImgD = this.customerPreBtnt.Disabled;
			todoForm.ObjPreBtn.Width = this.customerPreBtnt.Width;
			todoForm.ObjPreBtn.Height = this.customerPreBtnt.Height;
			todoForm.ObjNxtBtn.Img = this.customerNxtBtnt.Enabled;
			todoForm.ObjNxtBtn.ImgD = this.customerNxtBtnt.Disabled;
			todoForm.ObjNxtBtn.Width = this.customerNxtBtnt.Width;
			todoForm.ObjNxtBtn.Height = this.customerNxtBtnt.Height;
			todoForm.ObjAddBtn.Img = this.customerAddIconTodo.AddButton;
			todoForm.ObjAddBtn.Width = this.customerAddIconTodo.Width;
			todoForm.ObjAddBtn.Height = this.customerAddIconTodo.Height;
			todoForm.ObjMenuBtn.Width = this.customerMenuBtnTodo.Width;
			todoForm.ObjMenuBtn.Height = this.customerMenuBtnTodo.Height;
			todoForm.ObjMenuBtn.Img = this.customerMenuBtnTodo.Picture;
			todoForm.ObjCloseBtn.Width = this.customerExitBtnTodo.Width;
			todoForm.ObjCloseBtn.Height = this.customerExitBtnTodo.Height;
			todoForm.ObjCloseBtn.Img = this.customerExitBtnTodo.Picture;
			return todoForm;
		}
		/// <summary>
		/// Called on to-do edits. It redraws the to-do preview for that part, marks the section for
		/// storing and enables Apply.
		/// </summary>
		public void TodoAttrChanged(FormSkinEdit.TodoPropertyType type)
		{
			this.DisplayTodoSamples(type);
			this.TodoChanged = true;
			this.btnApply.Enabled = true;
		}
		/// <summary>
		/// Builds the weather editors and clears WeatherChanged. Each font editor gets a distinct
		/// tag naming the text it styles. Selecting index 0 shows today's temperature first.
		/// </summary>
		private void InitWeatherProperty(WeatherForm weatherForm)
		{
			this.WeatherChanged = false;
			this.customerwBackgrd = new CustomerBackgrd(this, weatherForm.ObjBackground, "weather");
			this.temperatureFont = new CustomFont(this, weatherForm.Temperature, "temperature");
			this.todayTemperatureFont = new CustomFont(this, weatherForm.TodayTemperature, "todayTemperature");
			this.cityNameFont = new CustomFont(this, weatherForm.CityName, "cityName");
			this.weekdayFont = new CustomFont(this, weatherForm.WeekdayName, "weekday");
			// Vertical spacing and today's icon size have their own editors and are written back
			// by GetWeatherAttr.
			this.verticalSpace = new CustomerSpace(this, weatherForm.VerticalSpace);
			this.todaySize = new CustomerSize(this, weatherForm.TodayWeatherSize);
			this.customerMenuBtnWether = new CustomerMenuBtn(this, weatherForm.ObjMenuBtn, "weather");
			this.customerExitBtnWether = new CustomerExitBtn(this, weatherForm.ObjCloseBtn, "weather");
			this.listBoxWeather.SelectedIndex = 0;
		}
		/// <summary>
		/// Only the four font editors are reachable from the weather list. The background, spacing,
		/// size and button editors are still written back on store.
		/// </summary>
		private void DisplayWeatherProperty(FormSkinEdit.WeatherPropertyType type)
		{
			switch (type)
			{
			case FormSkinEdit.WeatherPropertyType.TodayTemperature:
				this.propertyGridWeather.SelectedObject = this.todayTemperatureFont.GetProperties();
				break;
			case FormSkinEdit.WeatherPropertyType.Temperature:
				this.propertyGridWeather.SelectedObject = this.temperatureFont.GetProperties();
				break;
			case FormSkinEdit.WeatherPropertyType.CityName:
				this.propertyGridWeather.SelectedObject = this.cityNameFont.GetProperties();
				break;
			case FormSkinEdit.WeatherPropertyType.WeekdayName:
				this.propertyGridWeather.SelectedObject = this.weekdayFont.GetProperties();
				break;
			}
		}
		/// <summary>
		/// Draws a sample string for the chosen weather font, without a shadow.
		/// </summary>
		private void DisplayWeatherSamples(FormSkinEdit.WeatherPropertyType type)
		{
			switch (type)
			{
			case FormSkinEdit.WeatherPropertyType.Temperature:
				this.DrawFontSamples(this.pictureBoxWeather, this.temperatureFont.Font, this.temperatureFont.Color, false);
				break;
			case FormSkinEdit.WeatherPropertyType.TodayTemperature:
				this.DrawFontSamples(this.pictureBoxWeather, this.todayTemperatureFont.Font, this.todayTemperatureFont.Color, false);
				break;
			case FormSkinEdit.WeatherPropertyType.WeekdayName:
				this.DrawFontSamples(this.pictureBoxWeather, this.weekdayFont.Font, this.weekdayFont.Color, false);
				break;
			case FormSkinEdit.WeatherPropertyType.CityName:
				this.DrawFontSamples(this.pictureBoxWeather, this.cityNameFont.Font, this.cityNameFont.Color, false);
				break;
			}
		}
		private void listBoxWeather_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.DisplayWeatherProperty((FormSkinEdit.WeatherPropertyType)this.listBoxWeather.SelectedIndex);
			this.DisplayWeatherSamples((FormSkinEdit.WeatherPropertyType)this.listBoxWeather.SelectedIndex);
		}
		/// <summary>
		/// Called by the weather editors after an edit. It redraws that part's preview, marks the
		/// weather section for storing and enables Apply.
		/// </summary>
		public void WeatherAttrChanged(FormSkinEdit.WeatherPropertyType type)
		{
			this.DisplayWeatherSamples(type);
			this.WeatherChanged = true;
			this.btnApply.Enabled = true;
		}
		/// <summary>
		/// Copies the weather background, menu-button and close-button pictures into the skin
		/// folder as the other sections do, then returns a new WeatherForm filled from the editors.
		/// </summary>
		private WeatherForm GetWeatherAttr()
		{
			try
			{
				if (this.customerwBackgrd.BackgroundPicture != null && this.customerwBackgrd.BackgroundPicture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerwBackgrd.BackgroundPicture))
				{
					if (this.customerwBackgrd.BackgroundPicture != this.StrSkinPath + Path.GetFileName(this.customerwBackgrd.BackgroundPicture))
					{
						File.Copy(this.customerwBackgrd.BackgroundPicture, this.StrSkinPath + Path.GetFileName(this.customerwBackgrd.BackgroundPicture), true);
					}
					this.customerwBackgrd.BackgroundPicture = Path.GetFileName(this.customerwBackgrd.BackgroundPicture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.customerMenuBtnWether.Picture != null && this.customerMenuBtnWether.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerMenuBtnWether.Picture))
				{
					if (this.customerMenuBtnWether.Picture != this.StrSkinPath + Path.GetFileName(this.customerMenuBtnWether.Picture))
					{
						File.Copy(this.customerMenuBtnWether.Picture, this.StrSkinPath + Path.GetFileName(this.customerMenuBtnWether.Picture), true);
					}
					this.customerMenuBtnWether.Picture = Path.GetFileName(this.customerMenuBtnWether.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			try
			{
				if (this.customerExitBtnWether.Picture != null && this.customerExitBtnWether.Picture.Trim().Length != 0 && !File.Exists(this.StrSkinPath + this.customerExitBtnWether.Picture))
				{
					if (this.customerExitBtnWether.Picture != this.StrSkinPath + Path.GetFileName(this.customerExitBtnWether.Picture))
					{
						File.Copy(this.customerExitBtnWether.Picture, this.StrSkinPath + Path.GetFileName(this.customerExitBtnWether.Picture), true);
					}
					this.customerExitBtnWether.Picture = Path.GetFileName(this.customerExitBtnWether.Picture);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			// The nested initializers set members on the background and button objects the new
			// WeatherForm already holds. The four fonts are turned back into CFont values by
			// CustomFont.GetCFont.
			return new WeatherForm
			{
				ObjBackground = 
				{
					Bitmap = this.customerwBackgrd.BackgroundPicture,
					TextMaxWidth = this.customerwBackgrd.TextMaxWidth,
					Width = this.customerwBackgrd.Width,
					Height = this.customerwBackgrd.Height,
					Offset = this.customerwBackgrd.Location,
					MarginBottom = this.customerwBackgrd.BottomMargin,
					MarginLeft = this.customerwBackgrd.LeftMargin,
					MarginRight = this.customerwBackgrd.RightMargin,
					MarginTop = this.customerwBackgrd.TopMargin,
					BottomPadding = this.customerwBackgrd.BottomPadding
				},
				VerticalSpace = this.verticalSpace.Value,
				Temperature = CustomFont.GetCFont(this.temperatureFont),
				TodayTemperature = CustomFont.GetCFont(this.todayTemperatureFont),
				WeekdayName = CustomFont.GetCFont(this.weekdayFont),
				CityName = CustomFont.GetCFont(this.cityNameFont),
				TodayWeatherSize = this.todaySize.IconSize,
				ObjMenuBtn = 
				{
					Width = this.customerMenuBtnWether.Width,
					Height = this.customerMenuBtnWether.Height,
					Img = this.customerMenuBtnWether.Picture
				},
				ObjCloseBtn = 
				{
					Width = this.customerExitBtnWether.Width,
					Height = this.customerExitBtnWether.Height,
					Img = this.customerExitBtnWether.Picture
				}
			};
		}
	}
}

/*
 * Edits an existing calendar event or creates a new one. The constructors record the starting date
 * and the event, if any. On Load the calendar and category lists are filled, the event's fields or
 * new-event defaults go into the controls, and InitCategory, InitAlarm and InitRule restore the
 * category, alarm and recurrence. After that, recurrence_Changed is hooked to the date and rule
 * controls, so only user edits set recurenceChanged. btnOk_Click validates the input, then picks
 * or copies the Event and writes text, metadata, category and alarm into it. Only for new events
 * or changed dates or rule does it call SaveEditEventProperties and SaveRecurrence, and it
 * finishes by saving through the calendar object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DesktopiCalendar.Kernel.Calendars;
using DesktopiCalendar.Kernel;
using DDay.iCal.DataTypes;
using DDay.iCal.Components;
using System.Text.RegularExpressions;
using Jalveren.BigCalendar.Forms;
using DesktopiCalendar.Core;
using DesktopiCalendar.Properties;

namespace DesktopiCalendar.GUI
{
	public partial class FormEventEdit : Form
	{
		#region Class Properties

        /// <summary>
        /// Pairs a category key with a display text and an icon. name is what SaveCategory stores
        /// and what matches the combo item text; chinese is what cboBoxCategory_DrawItem paints; a
        /// null image means the item is drawn as text only.
        /// </summary>
        public class ImagePair
        {
            public Image image;
            public string name;
            public string chinese;

            public ImagePair(string name, string chinese, Image image)
            {
                this.image = image;
                this.name = name;
                this.chinese = chinese;
            }
        }

		/// <summary>
		/// The date the dialog works from. For new events it is the chosen or current date. For
		/// edits it is the occurrence start in local time. The period handler also proposes it to
		/// the weekly, monthly and yearly pages.
		/// </summary>
		DateTime fromDate = DateTime.Now;
		/// <summary>
		/// Set by the caller before OK. When true, the event's own component is changed, saved with
		/// SaveEvent, and its rule is rewritten. When false, a copy is saved through
		/// SaveExceptionEvent and SaveRecurrence is skipped.
		/// </summary>
		public bool IsEditSerial = true;
		/// <summary>
		/// Cleared in Load for existing events. While true, btnOk_Click always runs
		/// SaveEditEventProperties, and dtPickerFromDate_ValueChanged treats the dialog as creating
		/// an event.
		/// </summary>
		private bool newEvent = true;
		/// <summary>
		/// Null means a new event. btnOk_Click then creates the CalendarEvent itself, and later
		/// steps such as SaveEditEventProperties read it through this field.
		/// </summary>
		private CalendarEvent cldEvent = null;
		Setting objSetting;
		CalendarManager objCalManager = null;
        /// <summary>
        /// Week start of the loaded rule, read by InitRule. SaveRecurrence writes it back only when
        /// hasRRule is set, so an existing series keeps its week start.
        /// </summary>
        private DayOfWeek dayOfWeek = DayOfWeek.Monday;
		/// <summary>
		/// Sound reminder settings. InitAlarm reads them from the event's IsSoundReminder and
		/// SoundPath properties, GetSoundInfo updates them from the picker, and SaveAlarm writes
		/// them back.
		/// </summary>
		string reminderSound = "";
		bool reminderSoundChecked = false;
		/// <summary>
		/// True when the loaded event already had a rule; it selects which week start
		/// SaveRecurrence uses.
		/// </summary>
		bool hasRRule = false;
		/// <summary>
		/// Set only by recurrence_Changed, which is subscribed at the end of Load. It tells
		/// btnOk_Click whether dates and rule must be rewritten for an existing event.
		/// </summary>
		bool recurenceChanged = false;
		/// <summary>
		/// When true, btnOk_Click does not call MainForm.MooCalendar.RefreshData after saving.
		/// </summary>
		bool fromMooCalendar = false;
        /// <summary>
        /// Kept in step with cboBoxCategory.Items by LoadCategories, so a combo index also indexes
        /// this list in SaveCategory and in drawing.
        /// </summary>
        List<ImagePair> imageList = new List<ImagePair>();
        /// <summary>
        /// Calendars listed in cboBoxCalendar, filled in the same order as its items.
        /// </summary>
        List<CalendarInfo> calendarsShow = new List<CalendarInfo>();
		#endregion

		#region Creator
		/// <summary> 
		/// 创建事件，打开窗口时可以选择日期
		/// </summary>
		public FormEventEdit(bool fromMoo = false)
		{
			// New event starting from the current time. InitObj fetches the shared setting and
			// manager instances.
			InitializeComponent();
			fromMooCalendar = fromMoo;
			fromDate = DateTime.Now;
			InitObj();
		}

		/// <summary>
		/// 创建事件，打开窗口时可以选择日期
		/// </summary>
		/// <param name="date"></param>
		public FormEventEdit(DateTime date, bool fromMoo = false)
		{
			// New event proposed on the given date; Load puts 08:00 to 08:30 of that day into the
			// pickers.
			InitializeComponent();
			fromMooCalendar = fromMoo;
			fromDate = date;
			InitObj();
		}

		/// <summary>
		/// 编辑事件
		/// </summary>
		/// <param name="cldEvent"></param>
		public FormEventEdit(CalendarEvent cldEvent, bool fromMoo = false)
		{
			// Edit mode. fromDate takes the occurrence start, converted from UTC to local time, so
			// a recurring event opens at the clicked occurrence and not at the series start.
			InitializeComponent();
			InitObj();
			fromMooCalendar = fromMoo;
			this.cldEvent = cldEvent;
			fromDate = cldEvent.ObjOccurrence.Period.StartTime.UTC.ToLocalTime();
		}

		/// <summary>
		/// 初始化主要成员变量
		/// </summary>
		void InitObj()
		{
			// Both are singletons shared with the rest of the program.
			objSetting = Setting.Instance();
			objCalManager = CalendarManager.Instance();
		}
		#endregion

		#region Event Handler
		/// <summary>
		/// Builds the dialog state in a fixed order. The localized lists come first, then calendars
		/// and categories, then the event or the defaults, then category, alarm and rule. Change
		/// handlers are attached last, so none of this setup counts as a user change.
		/// </summary>
		private void FormEventEdit_Load(object sender, EventArgs e)
		{
			// Must run first: it rebuilds the alarm, period and lead-time combos that the later
			// steps select by index.
			InitUIString();
			dtPickerToTime.Value = DateTime.Now;
			dtPickerFromTime.Value = DateTime.Now;
			bool hasDefault = false;
            // Categories are loaded before the loop, so InitCategory can select by index later.
            List<CalendarInfo> calendars = objCalManager.GetAllCalendars();
            calendarsShow.Clear();
            cboBoxCalendar.Items.Clear();
            LoadCategories();
            foreach (CalendarInfo cal in calendars)
			{
				// Shows every calendar that can take new events, plus the edited event's own
				// calendar even if it cannot. cboBoxCalendar_SelectedIndexChanged then disables OK
				// for that read-only case.
				if ((cldEvent != null && cldEvent.ObjCalendarInfo.CalendarID == cal.CalendarID) || cal.CanCreateEvent)
				{
					// The combo items and calendarsShow are filled side by side, so a combo index
					// is also an index into calendarsShow. The edit branch below,
					// cboBoxCalendar_SelectedIndexChanged and btnOk_Click depend on this.
					cboBoxCalendar.Items.Add(cal.Name);
                    calendarsShow.Add(cal);
					if (cal.AsDefault)
					{
						hasDefault = true;
						// Selecting fires cboBoxCalendar_SelectedIndexChanged, which rebuilds the
						// alarm list. If several calendars are marked default, the last one stays
						// selected.
						cboBoxCalendar.SelectedIndex = cboBoxCalendar.Items.Count - 1;
					}
				}
			}

			#region Edit Event
			if (cldEvent != null)
			{
				Event evet = (Event)(cldEvent.ObjOccurrence.Component);
				newEvent = false;
                // If the event's CalendarInfo is not found, IndexOf yields -1. That clears the
                // selection, and the change handler returns early on a negative index.
                cboBoxCalendar.SelectedIndex = calendarsShow.IndexOf(cldEvent.ObjCalendarInfo);
				// The calendar of an existing event cannot be changed here.
				cboBoxCalendar.Enabled = false;
				if(evet.IsAllDay)
				{
                    // Setting the From date fires dtPickerFromDate_ValueChanged, which copies it
                    // to dtPickerStart and may push the To fields forward. The To values are
                    // assigned right after, so the stored end wins.
                    dtPickerFromDate.Value = cldEvent.ObjOccurrence.Period.StartTime.UTC.ToLocalTime();
                    // All-day events keep an exclusive end at the next midnight (see btnOk_Click
                    // and SaveEditEventProperties), so one second is taken off to show the last
                    // day itself. For example, an event on 3 May is stored as ending 4 May 00:00,
                    // and the picker shows 3 May 23:59:59, which is 3 May.
                    dtPickerToDate.Value = cldEvent.ObjOccurrence.Period.EndTime.UTC.ToLocalTime().AddSeconds(-1);
					dtPickerFromTime.Value = dtPickerFromDate.Value;
					// The time pickers keep the raw exclusive end; they are hidden once All Day is
					// checked.
					dtPickerToTime.Value = cldEvent.ObjOccurrence.Period.EndTime.UTC.ToLocalTime();
					// Fires ckBoxAllDay_CheckedChanged, which hides both time pickers;
					// recurrence_Changed is not attached yet.
					ckBoxAllDay.Checked = true;
				}
				else
				{
                    dtPickerFromDate.Value = cldEvent.ObjOccurrence.Period.StartTime.UTC.ToLocalTime();
					dtPickerToDate.Value = cldEvent.ObjOccurrence.Period.EndTime.UTC.ToLocalTime();
                    dtPickerFromTime.Value = cldEvent.ObjOccurrence.Period.StartTime.UTC.ToLocalTime();
                    dtPickerToTime.Value = cldEvent.ObjOccurrence.Period.EndTime.UTC.ToLocalTime();
					ckBoxAllDay.Checked = false;
				}
				txtBoxSummary.Text = evet.Summary;
				// Holds the text shown in the location box, which is the location without any
				// coordinates.
				string oldLocation = "";
				if(evet.Location != null)
				{
				    oldLocation = evet.Location.Value;
					// Location may hold "name;latitude;longitude", the same form btnOk_Click writes.
					// Only then are the coordinates split off and the map button enabled.
					if(oldLocation.Contains(";") && oldLocation.IndexOf(";") != oldLocation.LastIndexOf(";"))
					{
					    // Example: "Park;39.9;116.4" gives the name "Park", latitude "39.9" and
					    // longitude "116.4". Any parts after the third are dropped.
					    var splits = oldLocation.Split(';');
					    oldLocation = splits[0];
					    latitude = splits[1];
                        longitude = splits[2];
					    btnMap.Enabled = true;

					}
				}
				txtBoxLocation.Text = oldLocation;
                if ( evet.Description != null )
                {
                    // Stored text uses bare LF line breaks. A multiline TextBox needs CRLF, so
                    // each \n becomes \r\n. The assignment also runs
                    // txtBoxDescription_TextChanged.
                    txtBoxDescription.Text = ((evet.Description).ToString() == null)
                        ? ""
                        : (evet.Description).Value.Replace("\n", "\r\n");
                }

				SysLog.AddLog("Open an event");
			}
			#endregion

			#region Create Event
			else
			{
				// A new event falls back to the first calendar when none is marked default.
				if (!hasDefault && cboBoxCalendar.Items.Count > 0)
				{
					cboBoxCalendar.SelectedIndex = 0;
				}
				dtPickerFromDate.Value = fromDate;
				dtPickerToDate.Value = fromDate;
				// New events default to 08:00 on the chosen day and end 30 minutes later.
				dtPickerFromTime.Value = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 8, 0, 0);
				dtPickerToTime.Value = ((DateTime)dtPickerFromTime.Value).AddMinutes(30);
				// rdoBtnNever is already checked in the designer, and assigning the same value
				// raises no event. Flipping it makes rdoBtnNever_CheckedChanged run, which leaves
				// the end picker hidden.
				rdoBtnNever.Checked = false;
				rdoBtnNever.Checked = true;
				SysLog.AddLog("Create an event");

			}
			#endregion

			// Run after the fields are filled. InitCategory needs the loaded categories, InitAlarm
			// needs the alarm list rebuilt by the calendar selection, and InitRule may switch the
			// period page.
			InitCategory();
			InitAlarm();
			InitRule();

			// From here on, any change to dates, All Day, range, period or a rule page marks the
			// recurrence as changed. btnOk_Click then rewrites DTStart, DTEnd and the rule.
			ckBoxAllDay.CheckedChanged += new EventHandler(recurrence_Changed);
			dtPickerFromDate.ValueChanged += new EventHandler(recurrence_Changed);
			dtPickerFromTime.ValueChanged += new EventHandler(recurrence_Changed);
			dtPickerToDate.ValueChanged += new EventHandler(recurrence_Changed);
			dtPickerToTime.ValueChanged += new EventHandler(recurrence_Changed);
			dtPickerStart.ValueChanged += new EventHandler(recurrence_Changed);
			dtPickerEnd.ValueChanged += new EventHandler(recurrence_Changed);
			rdoBtnUntil.CheckedChanged += new EventHandler(recurrence_Changed);
			rdoBtnNever.CheckedChanged += new EventHandler(recurrence_Changed);
			cboBoxPeriod.SelectedIndexChanged += new EventHandler(recurrence_Changed);
			objPageDaily.changed += new RecurrenceChanged(recurrence_Changed);
			objPageMonthly.changed += new RecurrenceChanged(recurrence_Changed);
			objPageWeekly.changed += new RecurrenceChanged(recurrence_Changed);
			objPageYearly.changed += new RecurrenceChanged(recurrence_Changed);
           
		    // The combo is owner-drawn (set in the designer), so its items appear only through
		    // this handler.
		    cboBoxCategory.DrawItem +=cboBoxCategory_DrawItem;

            // FormEventEdit_Shown sets the same focus again once the form is visible.
            this.txtBoxSummary.Focus();
		}

        /// <summary>
        /// Fills the combo and imageList side by side, so index i means the same category in both.
        /// The combo text is the English key, while the drawn text comes from ImagePair.chinese.
        /// Index 0, "None", has no icon and is the default.
        /// </summary>
        void LoadCategories()
        {
            cboBoxCategory.Items.Clear();
            imageList.Clear();

            cboBoxCategory.Items.Add("None");
            imageList.Add(new ImagePair("None", "无", null));
            cboBoxCategory.Items.Add("Anniversary");
            imageList.Add(new ImagePair("Anniversary", "周年纪念日", Resources.Anniversary));
            cboBoxCategory.Items.Add("Birthday");
            imageList.Add(new ImagePair("Birthday", "生日", Resources.Birthday));
            cboBoxCategory.Items.Add("Business");
            imageList.Add(new ImagePair("Business", "商务", Resources.Business));
            cboBoxCategory.Items.Add("Important");
            imageList.Add(new ImagePair("Important", "重要", Resources.Important));
            cboBoxCategory.Items.Add("Personal");
            imageList.Add(new ImagePair("Personal", "个人", Resources.Personal));
            cboBoxCategory.Items.Add("Phone Call");
            imageList.Add(new ImagePair("Phone Call", "打电话", Resources.Phone_Call));
            cboBoxCategory.Items.Add("Travel Required");
            imageList.Add(new ImagePair("Travel Required", "出差需求", Resources.Travel_Required));
            cboBoxCategory.Items.Add("Vacation");
            imageList.Add(new ImagePair("Vacation", "假期", Resources.Vacation));

            cboBoxCategory.Items.Add("Meeting");
            imageList.Add(new ImagePair("Meeting", "会议", Resources.ico_huiyi));

            cboBoxCategory.Items.Add("GetTogether");
            imageList.Add(new ImagePair("GetTogether", "聚餐", Resources.ico_jucan));

            cboBoxCategory.Items.Add("Basketball");
            imageList.Add(new ImagePair("Basketball", "篮球", Resources.ico_lanqiu));

            cboBoxCategory.Items.Add("Football");
            imageList.Add(new ImagePair("Football", "足球", Resources.ico_zuqiu));

            cboBoxCategory.Items.Add("Sport");
            imageList.Add(new ImagePair("Sport", "运动", Resources.ico_yundong));

            cboBoxCategory.Items.Add("Holiday");
            imageList.Add(new ImagePair("Holiday", "节日", Resources.ico_jieri));

        }
		/// <summary>
		/// 初始化界面各控件文本
		/// </summary>
		private void InitUIString()
		{
			// Localizes all captions. The combo lists rebuilt here are read by index elsewhere, so
			// their order must match the handlers that use them.
			this.tabPageEvent.Text = Languages.FmtResString("formEventEditTabPageEventText");
			this.lblTimeToAlarm.Text = Languages.FmtResString("formEventEditlblTimeToAlarmText");
			
			this.cboBoxAlarm.Items.Clear();
            // Order is None, popup, email, SMA. Only index 0 counts as no alarm in
            // cboBoxAlarm_SelectedIndexChanged and SaveAlarm.
            this.cboBoxAlarm.Items.AddRange(new object[]{
            Languages.FmtResString("ListItemNone"),
				Languages.FmtResString("formEventEditTabPageEventPopup"),
				Languages.FmtResString("formEventEditTabPageEventEmail"),
				Languages.FmtResString("formEventEditTabPageEventSMA")});

			this.ckBoxAllDay.Text = Languages.FmtResString("formEventEditckBoxAllDayText");
			this.lblAlarm.Text = Languages.FmtResString("formEventEditlblAlarmText");
			this.lblCategory.Text = Languages.FmtResString("formEventEditlblCategoryText");
			this.lblDescription.Text = Languages.FmtResString("formEventEditlblDescriptionText");
			this.lblLocation.Text = Languages.FmtResString("formEventEditlblLocationText");
			this.lblTo.Text = Languages.FmtResString("formEventEditlblToText");
			this.lblFrom.Text = Languages.FmtResString("formEventEditlblFromText");
			this.lblSummary.Text = Languages.FmtResString("formEventEditlblSummaryText");
			this.lblCalendar.Text = Languages.FmtResString("formEventEditlblCalendarText");
			this.linkLabel1.Text = Languages.FmtResString("formEventEditlinkLabel1");
			this.tabPageRecurrence.Text = Languages.FmtResString("EventEditRecurrence");
			this.lblEnd.Text = Languages.FmtResString("formEventEditlblEnd");
			this.lblStart.Text = Languages.FmtResString("formEventEditlblStart");
			this.rdoBtnUntil.Text = Languages.FmtResString("formEventEditrdoBtnUntilText");
			this.rdoBtnNever.Text = Languages.FmtResString("formEventEditrdoBtnNeverText");
			this.lblRange.Text = Languages.FmtResString("formEventEditlblRangeText");
			this.lblRule.Text = Languages.FmtResString("formEventEditlblRuleText");
			this.cboBoxPeriod.Items.Clear();
            // Order None, Daily, Weekly, Monthly, Yearly. cboBoxPeriod_SelectedIndexChanged uses
            // indexes 0 to 4 for the pages, while InitDaily and SaveRecurrence compare these
            // localized strings, so both must stay in step.
            this.cboBoxPeriod.Items.AddRange(new object[]{
            Languages.FmtResString("ListItemNone"),
            Languages.FmtResString("ListItemDaily"),
            Languages.FmtResString("ListItemWeekly"),
            Languages.FmtResString("ListItemMonthly"),
            Languages.FmtResString("ListItemYearly")});
			
			this.lblPeriod.Text = Languages.FmtResString("formEventEditlblPeriodText");
			this.btnOk.Text = Languages.FmtResString("formEventEditbtnOkText");
			this.btnCancel.Text = Languages.FmtResString("formEventEditbtnCancelText");
			this.Text = Languages.FmtResString("formEventEditTabPageEventText");
			this.cboTimeToAlarm.Items.Clear();
            // Index order 0 to 8 maps to 0, 5, 15 and 30 minutes, 1 and 2 hours, 1 and 2 days, and
            // 1 week. The switches in InitAlarm and SaveAlarm use the same indexes.
            this.cboTimeToAlarm.Items.AddRange(new object[]{
					"0 " + Languages.FmtResString("StringMinutes"),
					"5 " + Languages.FmtResString("StringMinutes"),
					"15 " + Languages.FmtResString("StringMinutes"),
					"30 " + Languages.FmtResString("StringMinutes"),
					"1 " + Languages.FmtResString("StringHour"),
					"2 " + Languages.FmtResString("StringHours"),
					"1 " + Languages.FmtResString("StringDay"),
					"2 " + Languages.FmtResString("StringDays"),
					"1 " + Languages.FmtResString("StringWeek")});

			// Always opens on the Event tab.
			tabControl1.SelectedIndex = 0;
		}

		/// <summary> 
		/// 初始化Rule
		/// </summary>
		private void InitRule()
		{
			// Items.Clear in InitUIString left no selection, so this fires
			// cboBoxPeriod_SelectedIndexChanged, which disables the recurrence controls for None.
			cboBoxPeriod.SelectedIndex = 0;
			dtPickerStart.Enabled = false;
			// Default Until date one month after the recurrence start; it is used only if the user
			// picks Until.
			dtPickerEnd.Value = dtPickerStart.Value.AddMonths(1);

			if (cldEvent != null)
			{
				Event evet = (Event)(cldEvent.ObjOccurrence.Component);
				if (evet.RRule != null && evet.RRule.Length > 0)
				{
					// The recurrence start is the series start (evet.Start), not the occurrence
					// that was opened.
					dtPickerStart.Value = evet.Start.UTC.ToLocalTime();
					hasRRule = true;
					dayOfWeek = evet.RRule[0].Wkst;

					InitRecurrence();
				}
				
			}
		}

        /// <summary>
        /// Paints the 16x16 icon at the left with the text 20 pixels to its right. Items without an
        /// icon draw text at the left edge. An index of -1, as when nothing is selected, throws in
        /// the list lookup, and the empty catch leaves the item unpainted.
        /// </summary>
        private void cboBoxCategory_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Font font = this.Font;
            Brush brush = Brushes.Black;
            try
            {
                e.DrawFocusRectangle();
                e.DrawBackground();
                if (imageList[e.Index].image != null)
                {
                    g.DrawImage(imageList[e.Index].image, e.Bounds.X + 2, e.Bounds.Y, 16, 16);
                    g.DrawString(imageList[e.Index].chinese, font, brush, e.Bounds.X + 20, e.Bounds.Y);
                }
                else
                {
                    g.DrawString(imageList[e.Index].chinese, font, brush, e.Bounds.X, e.Bounds.Y);
                }
            }
            catch
            {
            }
        }

		/// <summary>
		/// Restores the category from the first value of the last Categories entry. A value
		/// containing "2005#event" maps to None. Otherwise the case-insensitive match picks the
		/// combo item, e.g. "birthday" selects index 2. Without a match or on any exception, None
		/// stays selected.
		/// </summary>
		private void InitCategory()
		{
			cboBoxCategory.SelectedIndex = 0;
			cboTimeToAlarm.SelectedIndex = 0;

			if (cldEvent != null)
			{
                try 
                {
                    Event evet = (Event)(cldEvent.ObjOccurrence.Component);
                    if (evet.Categories != null && evet.Categories.Length > 0)
                    {
                        if (evet.Categories[evet.Categories.Length - 1].Values != null && evet.Categories[evet.Categories.Length - 1].Values.Count > 0)
                        {
                            if (evet.Categories[evet.Categories.Length - 1].Values[0].Value.Contains("2005#event"))
                            {
                                cboBoxCategory.SelectedIndex = 0;
                                return;
                            }
                            for (int i = 0; i < cboBoxCategory.Items.Count; i++)
                            {
                                if (cboBoxCategory.Items[i].ToString().ToLower() == evet.Categories[evet.Categories.Length - 1].Values[0].Value.ToLower())
                                {
                                    cboBoxCategory.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                } catch ( System.Exception )
                {
                    cboBoxCategory.SelectedIndex = 0;
                }
			}
		}

		/// <summary>
		/// Defaults to no alarm. For an existing event with alarms, the popup entry is selected
		/// whatever the stored alarm type, and the first alarm's trigger picks the lead time.
		/// </summary>
		private void InitAlarm()
		{
			cboBoxAlarm.SelectedIndex = 0;
			cboTimeToAlarm.SelectedIndex = 0;
			buttonRS.Enabled = false;

			if (cldEvent != null)
			{
				Event evet = (Event)(cldEvent.ObjOccurrence.Component);
				if (evet.Alarms != null && evet.Alarms.Count > 0)
				{
					if (evet.Properties.ContainsKey("IsSoundReminder"))
					{
						// bool.Parse accepts "True" or "False", the text SaveAlarm writes with
						// bool.ToString.
						reminderSoundChecked = bool.Parse(evet.Properties["IsSoundReminder"].Value);
						if (evet.Properties.ContainsKey("SoundPath") && reminderSoundChecked )
						{
							reminderSound = evet.Properties["SoundPath"].Value;
						}
					}

                    // Fires cboBoxAlarm_SelectedIndexChanged, which enables the sound button and
                    // the lead-time combo.
                    cboBoxAlarm.SelectedIndex = 1;
					TimeSpan time = evet.Alarms[0].Trigger.Duration.Value;
					// Triggers before the start are negative. For example, a trigger of minus one
					// hour gives -60 and selects index 4.
					int timeMinute = (int)time.TotalMinutes;
					switch (timeMinute)
					{
						case 0:
							cboTimeToAlarm.SelectedIndex = 0;
							break;
						case -5:
							cboTimeToAlarm.SelectedIndex = 1;
							break;
						case -15:
							cboTimeToAlarm.SelectedIndex = 2;
							break;
						case -30:
							cboTimeToAlarm.SelectedIndex = 3;
							break;
						case -60:
							cboTimeToAlarm.SelectedIndex = 4;
							break;
						case -120:
							cboTimeToAlarm.SelectedIndex = 5;
							break;
						case -1440:
							cboTimeToAlarm.SelectedIndex = 6;
							break;
						case -2880:
							cboTimeToAlarm.SelectedIndex = 7;
							break;
						case -10080:
							cboTimeToAlarm.SelectedIndex = 8;
							break;
						default:
							// Lead times outside the fixed list get their own entry, e.g. -45
							// minutes adds "45 minutes". SaveAlarm's default branch parses that
							// text back.
							cboTimeToAlarm.Items.Add((((int)-(evet.Alarms[0].Trigger.Duration.Value).TotalMinutes)).ToString() + " " + DesktopiCalendar.Kernel.Languages.FmtResString("StringMinutes"));
							cboTimeToAlarm.SelectedIndex = cboTimeToAlarm.Items.Count - 1;
							break;
					}
				}
			}
		}

		/// <summary>
		/// 初始化Daily页
		/// </summary>
		/// <param name="rp"></param>
		private void InitDaily(RecurrencePattern rp)
		{
			// Selecting by the localized text fires the period handler, which shows and enables
			// the Daily page before the page loads the pattern.
			cboBoxPeriod.SelectedItem = Languages.FmtResString("ListItemDaily");
			objPageDaily.InitPageDaily(rp);
		}

		/// <summary>
		/// 初始化Weekly页
		/// </summary>
		/// <param name="rp"></param>
        private void InitWeekly(RecurrencePattern rp)
		{
			// The checks are cleared first. Selecting Weekly then lets the period handler tick
			// fromDate's weekday, and the pattern is loaded last.
			objPageWeekly.ClearAllChecked();
			cboBoxPeriod.SelectedItem = Languages.FmtResString("ListItemWeekly");
			objPageWeekly.InitPageWeekly(rp);
		}

		/// <summary>
		/// 初始化Monthly页
		/// </summary>
		/// <param name="rp"></param>
        private void InitMonthly(RecurrencePattern rp)
		{
			cboBoxPeriod.SelectedItem = Languages.FmtResString("ListItemMonthly");
			objPageMonthly.InitPageMonthly(rp);
		}

		/// <summary>
		/// 初始化Yearly页
		/// </summary>
		/// <param name="rp"></param>
        private void InitYearly(RecurrencePattern rp, iCalDateTime start)
		{
			// The yearly page also receives the series start.
			cboBoxPeriod.SelectedItem = Languages.FmtResString("ListItemYearly");
			objPageYearly.InitPageYearly(rp, start);
		}

		/// <summary>
		/// 从已经存在的事件中得到重复规则并初始化页面
		/// </summary>
		private void InitRecurrence()
		{
			// Only the first rule is shown and edited.
			if (cldEvent == null) return;

			Event evet = (cldEvent.ObjOccurrence.Component) as Event;

			if (evet.RRule != null && evet.RRule.Length > 0)//是否重复
			{
				RecurrencePattern rp = evet.RRule[0];
				switch (rp.Frequency)
				{
					case FrequencyType.Daily:
						InitDaily(rp);
						break;
					case FrequencyType.Weekly:
						// A weekly rule with interval 1 whose five days are exactly Monday to
						// Friday, in that order, is shown as a daily weekday rule. DayOfWeek
						// values 1 to 5 are checked position by position, so the same days listed
						// in another order open the Weekly page.
						if (rp.ByDay.Count == 5 && rp.Interval == 1)
						{
							bool mondayToFriday = true;
							for (int i = 1; i <= 5; i++)
							{
								if ((int)rp.ByDay[i - 1].DayOfWeek != i)
								{
									mondayToFriday = false;
								}
							}
							if (mondayToFriday)
							{
								InitDaily(rp);
								break;
							}
						}
						InitWeekly(rp);
						break;
					case FrequencyType.Monthly:
						InitMonthly(rp);
						break;
					case FrequencyType.Yearly:
						InitYearly(rp, (iCalDateTime)evet.Start.Date.ToLocalTime());//年事件不先转成本地时区会出问题
						break;
					default:
						break;
				}
				if (rp.Until != null)
				{
					// Checking Until unchecks Never, and rdoBtnNever_CheckedChanged shows the end
					// picker.
					rdoBtnUntil.Checked = true;
					if (evet.IsAllDay)
					{
						// All-day rules may carry UNTIL as a plain local date, which is shown as
						// stored. UTC values are converted to local time.
						if (rp.Until.IsUniversalTime)
						{
							dtPickerEnd.Value = rp.Until.UTC.ToLocalTime();
						}
						else
						{
							dtPickerEnd.Value = rp.Until.Value;
						}
					}
					else
					{
						dtPickerEnd.Value = rp.Until.UTC.ToLocalTime();
					}
					dtPickerEnd.Show();
				}
				else
				{
					dtPickerEnd.Hide();
				}
			}

	
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// btnCancel also carries DialogResult.Cancel and is the form's CancelButton, so Esc
			// behaves the same way.
			SysLog.AddLog("Edit event canceled");
			this.Close();
		}

		/// <summary>
		/// Runs on each calendar selection. The alarm list is reset to only None and popup, and the
		/// choice goes back to None, so Load must run InitAlarm after this. Calendars that cannot
		/// take new events show a read-only or other notice and disable OK.
		/// </summary>
		private void cboBoxCalendar_SelectedIndexChanged(object sender, EventArgs e)
		{
            if (cboBoxCalendar.SelectedIndex < 0) return;
            var cal = calendarsShow[cboBoxCalendar.SelectedIndex];
            btnOk.Enabled = true;
            cboBoxAlarm.Items.Clear();
            cboBoxAlarm.Items.Add(Languages.FmtResString("ListItemNone"));
            cboBoxAlarm.Items.Add(Languages.FmtResString("formEventEditTabPageEventPopup"));
            cboBoxAlarm.SelectedIndex = 0;
            linkLabel1.Text = "";
            if (!cal.CanCreateEvent)
            {
                if (cal.IsReadOnly)
                {
                    linkLabel1.Text = Languages.FmtResString("formEventEditlinkLabel4");
                }
                else
                {
                    linkLabel1.Text = Languages.FmtResString("formEventEditlinkLabel6");
                }
                btnOk.Enabled = false;
            }

		}

		/// <summary>
		/// Any choice except None enables the sound picker and the lead-time combo.
		/// </summary>
		private void cboBoxAlarm_SelectedIndexChanged(object sender, EventArgs e)
		{
            if ( cboBoxAlarm.SelectedIndex >= 1 )
            {
                buttonRS.Enabled = true;
                cboTimeToAlarm.Enabled = true;
            }
            else
            {
                buttonRS.Enabled = false;
                cboTimeToAlarm.Enabled = false;
            }
		}

		/// <summary>
		/// All-day events need only dates. The hidden time pickers keep their values, but
		/// btnOk_Click and SaveEditEventProperties reduce the result to whole days.
		/// </summary>
		private void ckBoxAllDay_CheckedChanged(object sender, EventArgs e)
		{
			if (ckBoxAllDay.Checked)
			{
				this.dtPickerFromTime.Visible = false;
				this.dtPickerToTime.Visible = false;
			}
			else
			{
				this.dtPickerFromTime.Visible = true;
				this.dtPickerToTime.Visible = true;
			}
		}

		private void cboBoxPeriod_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Covers index 0 and -1 (nothing selected). With -1 every rule page is hidden; with 0
			// only the None page is visible. All range and rule inputs are disabled.
			if (cboBoxPeriod.SelectedIndex <= 0)//None
			{
				rdoBtnNever.Enabled = false;
				rdoBtnUntil.Enabled = false;
				dtPickerEnd.Enabled = false;
				objPageYearly.Enabled = false;
				objPageMonthly.Enabled = false;
				objPageWeekly.Enabled = false;
				objPageDaily.Enabled = false;
				objPageNone.Enabled = false;
				dtPickerStart.Enabled = false;
				objPageNone.Visible = cboBoxPeriod.SelectedIndex == 0 ? true : false;
				objPageDaily.Visible = cboBoxPeriod.SelectedIndex == 1 ? true : false;
				objPageWeekly.Visible = cboBoxPeriod.SelectedIndex == 2 ? true : false;
				objPageMonthly.Visible = cboBoxPeriod.SelectedIndex == 3 ? true : false;
				objPageYearly.Visible = cboBoxPeriod.SelectedIndex == 4 ? true : false;
			}
			else
			{
				// Any real period enables the rule pages, the start date and the range, and shows
				// the page whose index matches the period.
				rdoBtnNever.Enabled = true;
				rdoBtnUntil.Enabled = true;
				dtPickerEnd.Enabled = true;
				objPageYearly.Enabled = true;
				objPageMonthly.Enabled = true;
				objPageWeekly.Enabled = true;
				objPageDaily.Enabled = true;
				objPageNone.Enabled = true;
				dtPickerStart.Enabled = true;
				objPageNone.Visible = cboBoxPeriod.SelectedIndex == 0 ? true : false;
				objPageDaily.Visible = cboBoxPeriod.SelectedIndex == 1 ? true : false;
                objPageWeekly.Visible = cboBoxPeriod.SelectedIndex == 2 ? true : false;
                if ( cboBoxPeriod.SelectedIndex == 2 )
                {
                    // Ticks the weekday of the date the dialog opened with, also while the page is not
                    // shown yet (an existing weekly event being loaded).
                    objPageWeekly.TickWeek(this.fromDate.DayOfWeek);
                }
				objPageMonthly.Visible = cboBoxPeriod.SelectedIndex == 3 ? true : false;
				objPageYearly.Visible = cboBoxPeriod.SelectedIndex == 4 ? true : false;
				// The monthly and yearly pages propose the date the dialog opened with, too.
				objPageMonthly.ProposeDate(this.fromDate);
				objPageYearly.ProposeDate(this.fromDate);
			}
		}

		/// <summary>
		/// 设置Reccurence的Start值并且增大ToDate的值
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dtPickerFromDate_ValueChanged(object sender, EventArgs e)
		{
			// The recurrence start follows the event's From date.
			dtPickerStart.Value = dtPickerFromDate.Value;

            // Both ends are built from the date pickers plus the time pickers, so the two parts
            // are compared as one instant.
            DateTime fdate = new DateTime(dtPickerFromDate.Value.Year, dtPickerFromDate.Value.Month
                                         , dtPickerFromDate.Value.Day, ((DateTime)dtPickerFromTime.Value).Hour
                                         , ((DateTime)dtPickerFromTime.Value).Minute, ((DateTime)dtPickerFromTime.Value).Second);

            DateTime tdate = new DateTime(dtPickerToDate.Value.Year, dtPickerToDate.Value.Month
                                         , dtPickerToDate.Value.Day, ((DateTime)dtPickerToTime.Value).Hour
                                         , ((DateTime)dtPickerToTime.Value).Minute, ((DateTime)dtPickerToTime.Value).Second);

            if (newEvent)
			{
				dtPickerStart.Value = dtPickerFromDate.Value;
			}
			// If the end is not after the start, the end is moved to start plus 30 minutes.
			// Example: From 10 May 09:00 and To 9 May 17:00 becomes To 10 May 09:30.
			if (fdate >= tdate)
			{
				dtPickerToDate.Value = fdate.AddMinutes(30);
				dtPickerToTime.Value = fdate.AddMinutes(30);
			}
		}

		private void dtPickerStart_ValueChanged(object sender, EventArgs e)
		{

		}

		private void rdoBtnNever_CheckedChanged(object sender, EventArgs e)
		{
			// The end date is visible only while Until is chosen.
			if (rdoBtnNever.Checked)
			{
				dtPickerEnd.Hide();
			}
			else
			{
				dtPickerEnd.Show();
			}
		}

		private void dtPickerFromTime_ValueChanged(object sender, EventArgs e)
		{
            DateTime fdate = new DateTime(dtPickerFromDate.Value.Year, dtPickerFromDate.Value.Month
                                         , dtPickerFromDate.Value.Day, ((DateTime)dtPickerFromTime.Value).Hour
                                         , ((DateTime)dtPickerFromTime.Value).Minute, ((DateTime)dtPickerFromTime.Value).Second);
            DateTime tdate = new DateTime(dtPickerToDate.Value.Year, dtPickerToDate.Value.Month
                                         , dtPickerToDate.Value.Day, ((DateTime)dtPickerToTime.Value).Hour
                                         , ((DateTime)dtPickerToTime.Value).Minute, ((DateTime)dtPickerToTime.Value).Second);
            // Same rule as for date changes. Moving the start to 23:45 with the end at 23:50 gives
            // 00:15, so the To date also moves to the next day.
            if ( fdate >= tdate )
			{
                dtPickerToDate.Value = fdate.AddMinutes(30);
                dtPickerToTime.Value = fdate.AddMinutes(30);
			}
		}
		private void recurrence_Changed(object sender, EventArgs e)
		{
			// Never reset inside the form, so one change after Load makes OK rewrite dates and
			// rule.
			recurenceChanged = true;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// OK stays disabled while saving. Each early return re-enables it, and
			// FormEventEdit_KeyDown ignores Enter while it is off.
			btnOk.Enabled = false;
			try
			{
			#region Check The Input Date And Time
				DateTime fromTime;
				DateTime toTime;
				iCalTimeZone zone = null;
				// All-day checks use local midnights, with an exclusive end at the midnight after
				// the last day. Timed checks use both ends converted to UTC.
				if (ckBoxAllDay.Checked)
				{
                    fromTime = new DateTime(dtPickerFromDate.Value.Year, dtPickerFromDate.Value.Month, dtPickerFromDate.Value.Day, 0, 0, 0);
                    toTime = new DateTime(dtPickerToDate.Value.Year, dtPickerToDate.Value.Month, dtPickerToDate.Value.Day, 0, 0, 0).AddDays(1);
				}
				else
				{
                    fromTime = new DateTime(dtPickerFromDate.Value.Year, dtPickerFromDate.Value.Month, dtPickerFromDate.Value.Day
                                            , ((DateTime)dtPickerFromTime.Value).Hour, ((DateTime)dtPickerFromTime.Value).Minute, ((DateTime)dtPickerFromTime.Value).Second).ToUniversalTime();
                    toTime = new DateTime(dtPickerToDate.Value.Year, dtPickerToDate.Value.Month, dtPickerToDate.Value.Day
                                            , ((DateTime)dtPickerToTime.Value).Hour, ((DateTime)dtPickerToTime.Value).Minute, ((DateTime)dtPickerToTime.Value).Second).ToUniversalTime();
				}

				// Only an empty summary is rejected; whitespace counts as text.
				if (txtBoxSummary.Text.Length <= 0)//没有主题
				{
					MessageBox.Show(Languages.FmtResString("formEventEdittxtBoxSummaryText"),
						Languages.FmtResString("StringWarning"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					btnOk.Enabled = true;
					return;
				}
				// && binds tighter than ||. Timed events need start before end; all-day events
				// need the start date before the exclusive end date, so From and To on the same
				// day pass.
				if (!ckBoxAllDay.Checked && fromTime >= toTime || ckBoxAllDay.Checked && fromTime.Date >= toTime.Date)
				{
					MessageBox.Show(Languages.FmtResString("formEventEditckBoxAllDayText1"),
						Languages.FmtResString("StringWarning"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					btnOk.Enabled = true;
					return;
				}
				// An Until date equal to the recurrence start is allowed; only an earlier one is
				// rejected.
				if (rdoBtnUntil.Checked)
				{
					if (dtPickerEnd.Value.Date < dtPickerStart.Value.Date)
					{
						MessageBox.Show(Languages.FmtResString("formEventEditrdoBtnUntilText1"),
							Languages.FmtResString("StringWarning"),
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						btnOk.Enabled = true;
						return;
					}
				}
			#endregion
				CalendarInfo cldInfo = null;
				int index = 0;
                // Finds the CalendarInfo at the combo's selected index. If nothing is selected,
                // cldInfo stays null, and the exception on the next line goes to the catch below.
                foreach (CalendarInfo cldInf in calendarsShow)//选中的索引
				{
					if (index == cboBoxCalendar.SelectedIndex)
					{
						cldInfo = cldInf;
						break;
					}
					index++;
				}

				// The calendar's iCalendar data is loaded from its ics file before an event is
				// created or saved in it.
				if (!cldInfo.CalObject.HasiCalObject)
				{
					cldInfo.CalObject.LoadFromIcs();
				}

				Event evt;
				if (cldEvent == null)//new event
				{
					// The new Occurrence has no Period yet. newEvent is still true, so
					// SaveEditEventProperties always runs for new events and creates it.
					evt = cldInfo.CalObject.CreateEvent();
					Occurrence o = new Occurrence();
					o.Component = evt;
					cldEvent = new CalendarEvent(calendarsShow[cboBoxCalendar.SelectedIndex], o);
				}
				else
				{
					if (IsEditSerial)//修改系列事件
					{
						evt = (Event)(cldEvent.ObjOccurrence.Component);
					}
					else//修改例外事件
					{
						// An exception edit works on a copy, so the series component stays
						// unchanged; SaveExceptionEvent below stores the copy.
						evt = (Event)(((iCalObject)(cldEvent.ObjOccurrence.Component)).Copy());
					}
				}

				evt.Summary = txtBoxSummary.Text;
                // Coordinates exist only when Load parsed them from a stored "name;lat;lng"
                // location; otherwise the plain text is stored.
                if (string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude))
                {
                    evt.Location = txtBoxLocation.Text;
                }
                else
                {
                    // This is the same "name;lat;lng" form that FormEventEdit_Load parses back.
                    evt.Location = txtBoxLocation.Text + ";" + latitude + ";" + longitude;
                }
				evt.Description = txtBoxDescription.Text;

			    if ( evt.Last_Modified == null )
			    {
			        evt.Last_Modified = new iCalDateTime();
			    }
			    evt.Last_Modified.IsUniversalTime = true;
			    evt.Last_Modified.Value = DateTime.Now.ToUniversalTime();
			    // Drops fractions of a second and keeps the Kind. Example: 12:00:05.734 UTC
			    // becomes 12:00:05 UTC.
			    evt.Last_Modified.Value =
			        new DateTime(evt.Last_Modified.Value.Ticks - evt.Last_Modified.Value.Ticks%TimeSpan.TicksPerSecond,
			                     evt.Last_Modified.Value.Kind);


                // Owner properties are added only when missing, so an event keeps its existing
                // owner values on later edits.
                if ( !evt.Properties.ContainsKey("X-OWNER-OPENID") )
                {
                    new Property(evt, "X-OWNER-OPENID", CalendarManager.Instance().OpenId);
                }

                // Nickname and avatar are written only when login information is available.
                if ( !evt.Properties.ContainsKey("X-OWNER-NICKNAME") && LoginWindow.MeInfo != null )
                {
                    new Property(evt, "X-OWNER-NICKNAME", LoginWindow.MeInfo.Binding.WeChat.BasicInfo.Nickname);
                }

                if ( !evt.Properties.ContainsKey("X-OWNER-AVATAR") && LoginWindow.MeInfo != null )
                {
                    new Property(evt, "X-OWNER-AVATAR", LoginWindow.MeInfo.Binding.WeChat.BasicInfo.AvatarUrl);
                }

				// Category and alarm are written on every save, whether or not dates changed.
				SaveCategory(evt);
				SaveAlarm(evt);


				// For an existing event whose dates and rule were not touched, the stored DTStart,
				// DTEnd and RRULE stay as they were.
				if (newEvent || recurenceChanged)
				{
					if (!SaveEditEventProperties(zone, evt))
					{
						btnOk.Enabled = true;
						return;
					}
				}


				if (!IsEditSerial)
				{
					cldEvent.ObjCalendarInfo.CalObject.SaveExceptionEvent(cldEvent, evt);
				}
				else
				{
					cldEvent.ObjCalendarInfo.CalObject.SaveEvent(evt, false);
				}
                // Hands the calendar of the saved event to CalendarManager as the default.
                objCalManager.SetDefaultCalendar(cldEvent.ObjCalendarInfo);
			}
			catch (System.Exception ex)
			{
				// Any failure is logged and shown. OK is re-enabled, and the dialog stays open for
				// another try.
				SysLog.AddLog("Add or modify event: " + ex.Message);
				MessageBox.Show(ex.Message
					, Languages.FmtResString("StringError")
					, MessageBoxButtons.OK
					, MessageBoxIcon.Error);
				btnOk.Enabled = true;
				return;
			}

            // Signals other views that events changed. MooCalendar is refreshed only when the
            // dialog did not come from it.
            XEventHandler.ShouldRefresh(RefreshType.CALENDAR_EVENT_CHANGED);
		    if ( !fromMooCalendar && MainForm.MooCalendar != null )
		    {
                MainForm.MooCalendar.RefreshData();
		    }

			SysLog.AddLog("Save an event down");
			this.Close();
		}

		/// <summary>
		/// 保存时区
		/// </summary>
		/// <param name="icalzone"></param>
		private void SaveTimeZone(ref iCalTimeZone icalzone)
		{
			if (!ckBoxAllDay.Checked)//非全天
			{
				Event evt = (Event)(cldEvent.ObjOccurrence.Component);
				if (evt.iCalendar.TimeZones == null)
				{
					evt.iCalendar.TimeZones = new List<iCalTimeZone>();
				}
				Win32.TimeZoneInformation tzi;
				Win32.GetTimeZoneInformation(out tzi);
				bool TZID_Exist = false;
				foreach (iCalTimeZone zone in evt.iCalendar.TimeZones)
				{
					if (tzi.standardName == zone.TZID.ID)
					{
						icalzone = zone;
						TZID_Exist = true;
						break;
					}
				}
				if (!TZID_Exist)
				{
					icalzone = new iCalTimeZone();
					BaseCalendar.CreateVTimeZone(tzi, ref icalzone);
					evt.iCalendar.AddChild(icalzone);
				}
			}
		}

		private void SaveCategory(Event evt)
		{
            // Stores the key name of the selected entry, not the display text; InitCategory
            // matches this name against the combo items.
            string cat = imageList[cboBoxCategory.SelectedIndex].name;
			evt.Categories = null;
			if (evt.Categories != null && evt.Categories.Length > 0)
			{
				evt.Categories[evt.Categories.Length - 1] = new TextCollection(cat);
			}
			else
			{
				// The category list is cleared first, so after saving it holds this name, which
				// InitCategory reads from the last entry.
				evt.AddCategory(cat);
			}
		}

		private void SaveAlarm(Event evt)
		{
			// Every choice other than None results in exactly one alarm.
			if (cboBoxAlarm.SelectedIndex >= 1)//弹出窗口，或者邮件
			{
				if (evt.Alarms == null)
				{
					evt.Alarms = new List<Alarm>();
				}
				// Each pass removes the first alarm; the loop relies on RemoveChild taking it out
				// of evt.Alarms.
				while (evt.Alarms.Count > 0)
				{
					evt.RemoveChild(evt.Alarms[0]);//删除子元素
				}
				Alarm alarm = new Alarm();
				evt.AddAlarm(alarm);
				alarm.Summary = evt.Summary;
				// The lead-time index becomes a negative offset before the start, mirroring
				// InitAlarm. For example, index 4 gives minus one hour.
				switch (cboTimeToAlarm.SelectedIndex)
				{
					case 0:
					alarm.Trigger = new Trigger(TimeSpan.FromMinutes(0));
						break;
					case 1:
						alarm.Trigger = new Trigger(TimeSpan.FromMinutes(-5));
						break;
					case 2:
						alarm.Trigger = new Trigger(TimeSpan.FromMinutes(-15));
						break;
					case 3:
						alarm.Trigger = new Trigger(TimeSpan.FromMinutes(-30));
						break;
					case 4:
						alarm.Trigger = new Trigger(TimeSpan.FromHours(-1));
						break;
					case 5:
						alarm.Trigger = new Trigger(TimeSpan.FromHours(-2));
						break;
					case 6:
						alarm.Trigger = new Trigger(TimeSpan.FromDays(-1));
						break;
					case 7:
						alarm.Trigger = new Trigger(TimeSpan.FromDays(-2));
						break;
					case 8:
						alarm.Trigger = new Trigger(TimeSpan.FromDays(-7));
						break;
					default:
						// Only custom entries added by InitAlarm reach this branch. TrimEnd strips the
						// unit's characters, and int.Parse allows the trailing space. For example,
						// "45 minutes" becomes "45 " and parses to 45, giving a trigger of -45
						// minutes.
						int minutes = int.Parse(cboTimeToAlarm.Text.TrimEnd(DesktopiCalendar.Kernel.Languages.FmtResString("StringMinutes").ToCharArray()));
						alarm.Trigger = new Trigger(TimeSpan.FromMinutes(-minutes));
						break;
				}
				// The property is created empty when missing and then set. reminderSoundChecked is
				// stored as "True" or "False".
				if (!evt.Properties.ContainsKey("IsSoundReminder"))
				{
					new Property(evt, "IsSoundReminder", "");
				}
				evt.Properties["IsSoundReminder"].Value = reminderSoundChecked.ToString();
				if (!evt.Properties.ContainsKey("SoundPath"))
				{
					new Property(evt, "SoundPath", "");
				}
				evt.Properties["SoundPath"].Value = reminderSound;

			}
			else//无
			{
				// No alarm: all existing alarms are removed and the list is set to null.
				while (evt.Alarms != null && evt.Alarms.Count > 0)
				{
					evt.RemoveChild(evt.Alarms[0]);//删除子元素
				}
				evt.Alarms = null;
			}
		}

		/// <summary>
		/// 保存事件属性
		/// </summary>
		/// <param name="zone"></param>
		/// <param name="evt"></param>
		/// <returns></returns>
		private bool SaveEditEventProperties(iCalTimeZone zone, Event evt)
		{
			// New events arrive with an Occurrence without a Period.
			if (cldEvent.ObjOccurrence.Period == null)
			{
				cldEvent.ObjOccurrence.Period = new DDay.iCal.DataTypes.Period();
			}

            DateTime formTime;
			// A recurring event starts on the recurrence start date at the From time. A one-off
			// starts on the From date and loses any rule. Seconds are always dropped.
			if ((string)cboBoxPeriod.SelectedItem != Languages.FmtResString("ListItemNone"))//不是一次性的
			{
                formTime = new DateTime(dtPickerStart.Value.Year, dtPickerStart.Value.Month, dtPickerStart.Value.Day,
                                        ((DateTime)dtPickerFromTime.Value).Hour, ((DateTime)dtPickerFromTime.Value).Minute, 0);
			}
			else
			{
                formTime = new DateTime(dtPickerFromDate.Value.Year, dtPickerFromDate.Value.Month,dtPickerFromDate.Value.Day,
                    ((DateTime)dtPickerFromTime.Value).Hour, ((DateTime)dtPickerFromTime.Value).Minute, 0);
				evt.RRule = null;
			}
            DateTime fromTime = new DateTime(dtPickerFromDate.Value.Year, dtPickerFromDate.Value.Month, dtPickerFromDate.Value.Day
                                            , ((DateTime)dtPickerFromTime.Value).Hour, ((DateTime)dtPickerFromTime.Value).Minute, 0);
            DateTime toTime = new DateTime(dtPickerToDate.Value.Year, dtPickerToDate.Value.Month, dtPickerToDate.Value.Day
                                            , ((DateTime)dtPickerToTime.Value).Hour, ((DateTime)dtPickerToTime.Value).Minute, 0);
            // Keeps the entered length when the series start differs from the From date. Example:
            // From 10 May 09:00, To 10 May 10:30, recurrence start 12 May gives 12 May 09:00 to 12
            // May 10:30.
            DateTime formTimeEvent =  formTime + (toTime - fromTime);

			if (ckBoxAllDay.Checked)
			{
				evt.IsAllDay = true;
                // All-day events store dates only, with the end at the midnight after the last
                // day. Example: a 3 May to 4 May event ends on 5 May.
                evt.DTStart = formTime.Date;
				evt.DTEnd = formTimeEvent.AddDays(1).Date;
				evt.Duration = evt.DTEnd - evt.DTStart;
				evt.IsAllDay = true;
			}
			else
			{
				// Local picker times are converted to UTC and flagged as universal; Duration is
				// derived from the two ends.
				evt.DTStart = new iCalDateTime(formTime.ToUniversalTime());
				evt.DTStart.IsUniversalTime = true;
				evt.DTEnd = new iCalDateTime(formTimeEvent.ToUniversalTime());
				evt.DTEnd.IsUniversalTime = true;
				evt.Duration = evt.DTEnd - evt.DTStart;
				evt.IsAllDay = false;
			}

			if ((string)cboBoxPeriod.SelectedItem != Languages.FmtResString("ListItemNone"))
			{
				// A missing rule gets one empty pattern. It is filled only for series edits;
				// exception edits leave it as it is.
				if (evt.RRule == null)
				{
					evt.RRule = new RecurrencePattern[1];
					evt.RRule[0] = new RecurrencePattern();

				}
				if (IsEditSerial)
				{
					SaveRecurrence(ref evt);//重复设置
				}
			}
			return true;
		}

        /// <summary>
		/// 保存重复
		/// </summary>
		private void SaveRecurrence(ref Event evet)
		{
			// The first pattern is updated in place, and its frequency is chosen by the localized
			// period text. Any text that is not Daily, Weekly or Monthly reaches Yearly; the
			// caller never passes None.
			RecurrencePattern rp = evet.RRule[0];
			string period = (string)cboBoxPeriod.SelectedItem;
			if (period == Languages.FmtResString("ListItemDaily"))
			{
				rp.Frequency = FrequencyType.Daily;
				objPageDaily.SavePageDaily(ref rp);
			}
			else if (period == Languages.FmtResString("ListItemWeekly"))
			{
				rp.Frequency = FrequencyType.Weekly;
				objPageWeekly.SavePageWeekly(ref rp);
			}
			else if (period == Languages.FmtResString("ListItemMonthly"))
			{
				rp.Frequency = FrequencyType.Monthly;
				objPageMonthly.SavePageMonthly(ref rp);
			}
			else
			{
				rp.Frequency = FrequencyType.Yearly;
				objPageYearly.SavePageYearly(ref rp);
			}
            // An existing rule keeps its own week start. A new rule takes Sunday or Monday from
            // the general setting.
            if ( hasRRule )
            {
                rp.Wkst = dayOfWeek;
            }
            else if ( objSetting.ObjGeneralSetting.IsStartFromSunday )
            {
                rp.Wkst = DayOfWeek.Sunday;
            }
            else
            {
                rp.Wkst = DayOfWeek.Monday;
            }

			if (rdoBtnUntil.Checked)
			{
				// Until is created on first use and removed again when Never is chosen.
				if (rp.Until == null)
				{
					rp.Until = new iCalDateTime();
				}
				if (evet.IsAllDay)
				{
					// For all-day events UNTIL is a plain local date, the counterpart of the check
					// in InitRecurrence.
					rp.Until.IsUniversalTime = false;
					rp.Until.Value = dtPickerEnd.Value.Date;
				}
				else
				{
					rp.Until.IsUniversalTime = true;
					DateTime t = evet.Start.UTC.ToLocalTime();
                    // UNTIL takes the chosen end date combined with the event's local start time of
                    // day, then converts to UTC. For example, start 09:00 local and end 30 June give
                    // 30 June 09:00 local in UTC. evet.Start was set just before, in UTC, in
                    // SaveEditEventProperties.
                    DateTime tmpEnd = new DateTime(dtPickerEnd.Value.Date.Year, dtPickerEnd.Value.Date.Month
                                                , dtPickerEnd.Value.Date.Day, t.Hour, t.Minute, t.Second);
                    rp.Until.Value = tmpEnd.ToUniversalTime();
				}

			}
			else
			{
				rp.Until = null;
			}
		}


		private void FormEventEdit_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter saves, except in the description box, where it starts a new
			// line. Nothing happens while OK is disabled.
			if (e.KeyValue == (int)Keys.Enter && !this.txtBoxDescription.Focused && this.btnOk.Enabled)
			{
				// KeyPreview is set in the designer, so the form sees Enter before the focused
				// control. btnOk_Click does not use its EventArgs, so null is passed.
				this.btnOk_Click(this.btnOk, null);
			}
		}

        private void FormEventEdit_Shown(object sender, EventArgs e)
        {
            // Focus set in Load may not stick before the form is visible, so it is set again once
            // the form is shown.
            this.txtBoxSummary.Focus();
        }

		private void buttonRS_Click(object sender, EventArgs e)
		{
			// The picker opens with the current sound settings and reports the choice through
			// GetSoundInfo. The values reach the event only in SaveAlarm when OK is pressed.
			ReminderSoundPicker sp = new ReminderSoundPicker(reminderSound, reminderSoundChecked);
			sp.OnMsgReport += new ReminderSoundPicker.MessageReport(GetSoundInfo);
			sp.ShowDialog();
			sp.Dispose();
		}

		private void GetSoundInfo(string path, bool reminderChecked)
		{
			// Only the form fields change here; the event itself is untouched until OK.
			reminderSound = path;
			reminderSoundChecked = reminderChecked;
		}

        /// <summary>
        /// Set only by Load when parsing a location. btnOk_Click appends them back to the location,
        /// and btnMap is enabled only once both are filled.
        /// </summary>
        string latitude = "";
        string longitude = "";
		private void btnMap_Click(object sender, EventArgs e)
		{
		    // Opens a modal map for the stored coordinates; nothing is read back from it.
		    FormMap map = new FormMap(this.latitude, this.longitude);
		    map.ShowDialog();
		    map.Dispose();
		}

        private void txtBoxDescription_TextChanged(object sender, EventArgs e)
        {
            // Replaces the control characters U+0001 to U+0009, U+000B, U+000C, U+000E to U+001F
            // and U+007F with spaces. CR and LF are not in these ranges, so line breaks survive.
            // Assigning Text raises this handler again, but the cleaned text has nothing left to
            // replace.
            txtBoxDescription.Text = Regex.Replace(txtBoxDescription.Text, "([\\u0001-\\u0009]|[\\u000B-\\u000C]|[\\u000E-\\u001F]|[\\u007F])", " ");
        }
        #endregion
	}
}

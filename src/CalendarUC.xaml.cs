/*
 * Draws a month calendar control in one of two layouts: a six-by-seven month grid, or a single row
 * holding only the current month's days. Both layouts are styled from the current skin. Each
 * redraw goes through UpdateCalendar, which picks the layout from SingleRow and reads the month to
 * show from the static UcCalendarDate.CurrentMonth. It then loads that window's events into
 * eventList and gives each cell its date, its colors and the occurrences that FindEventByDate
 * matches to it. Navigation buttons, cell clicks and context-menu items change CurrentMonth or
 * settings and then redraw, while ComponentChanged and system time changes trigger Refresh from
 * outside. The context menu's display toggles write settings back and request refreshes through
 * XEventHandler.
 */
using DDay.iCal.Components;
using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Jalveren.BigCalendar.Forms;
using System.ComponentModel;
using Application = System.Windows.Application;
using Color = System.Windows.Media.Color;
using Colors = System.Windows.Media.Colors;
using Label = System.Windows.Controls.Label;
using MenuItem = System.Windows.Controls.MenuItem;

namespace DesktopiCalendar
{
    /// <summary>
    /// calendarUC.xaml 的交互逻辑
    /// </summary>
    public partial class CalendarUC : UserControl
    {
        /// <summary>
        /// When true, UpdateCalendar lays the month out as one row of day cells with weekday names
        /// shown in each cell; when false it uses the six-week grid with header labels.
        /// </summary>
        public bool SingleRow { get; set; }

        /// <summary>
        /// Marks the main-window instance: UpdateMultiRow then loads the Glass skin under the skin
        /// root path instead of the configured skin, and leaves the height of mainGrid's first row
        /// as it is.
        /// </summary>
        public bool IsMain { get; set; }

        /// <summary>
        /// Host window that the update methods resize to the skin's background size; when it is
        /// null no resizing happens and the close and menu buttons never appear on hover.
        /// </summary>
        public Window ParentWindow { get; set; }

        /// <summary>
        /// Weekday header labels in column order, filled by InitData.
        /// </summary>
        private Label[] lWeekDay = new Label[7];

        /// <summary>
        /// Day cell controls from the XAML, indexed [row, column]; InitData fills it and both
        /// layouts reuse the same 42 cells.
        /// </summary>
        public UcCalendarDate[,] dates = new UcCalendarDate[6, 7];


        /// <summary>
        /// Passed to CalendarManager.GetEvents on each update and then scanned by FindEventByDate
        /// once for every cell.
        /// </summary>
        protected List<CalendarEvent> eventList = new List<CalendarEvent>();

        public CalendarUC()
        {
            SingleRow = false;

            IsMain = false;

            InitializeComponent();

            // The navigation, close and menu buttons stay hidden until the pointer enters the
            // control.
            btnLeft.Visibility = Visibility.Hidden;
            btnRight.Visibility = Visibility.Hidden;
            btnClose.Visibility = Visibility.Hidden;
            btnMenu.Visibility = Visibility.Hidden;

            // InitData must run after InitializeComponent, because it reads the named elements
            // that call creates.
            InitData();

            // The handler goes through Dispatcher.Invoke so that Refresh touches the controls on
            // this control's UI thread, whichever thread raises ComponentChanged. An unloaded
            // control is skipped, and any exception, including one from the dispatcher, is
            // swallowed.
            XEventHandler.ComponentChanged += () =>
            {
                try
                {
                    Dispatcher.Invoke(() =>
                    {
                        if (IsLoaded)
                        {
                            Refresh();
                        }
                    });
                }
                catch (Exception)
                {
                }
            };

            // Lets the display follow a change of the system clock into a new day or month; the
            // handler calls Refresh directly.
            SystemEvents.TimeChanged += SystemEvents_TimeChanged;
        }

        /// <summary>
        /// Maps the named XAML elements into the arrays; the cday element whose two digits are row
        /// then column goes to dates[row, column].
        /// </summary>
        private void InitData()
        {
            lWeekDay[0] = lblWeekDay1;
            lWeekDay[1] = lblWeekDay2;
            lWeekDay[2] = lblWeekDay3;
            lWeekDay[3] = lblWeekDay4;
            lWeekDay[4] = lblWeekDay5;
            lWeekDay[5] = lblWeekDay6;
            lWeekDay[6] = lblWeekDay7;

            dates[0, 0] = cday00;
            dates[0, 1] = cday01;
            dates[0, 2] = cday02;
            dates[0, 3] = cday03;
            dates[0, 4] = cday04;
            dates[0, 5] = cday05;
            dates[0, 6] = cday06;

            dates[1, 0] = cday10;
            dates[1, 1] = cday11;
            dates[1, 2] = cday12;
            dates[1, 3] = cday13;
            dates[1, 4] = cday14;
            dates[1, 5] = cday15;
            dates[1, 6] = cday16;

            dates[2, 0] = cday20;
            dates[2, 1] = cday21;
            dates[2, 2] = cday22;
            dates[2, 3] = cday23;
            dates[2, 4] = cday24;
            dates[2, 5] = cday25;
            dates[2, 6] = cday26;

            dates[3, 0] = cday30;
            dates[3, 1] = cday31;
            dates[3, 2] = cday32;
            dates[3, 3] = cday33;
            dates[3, 4] = cday34;
            dates[3, 5] = cday35;
            dates[3, 6] = cday36;

            dates[4, 0] = cday40;
            dates[4, 1] = cday41;
            dates[4, 2] = cday42;
            dates[4, 3] = cday43;
            dates[4, 4] = cday44;
            dates[4, 5] = cday45;
            dates[4, 6] = cday46;

            dates[5, 0] = cday50;
            dates[5, 1] = cday51;
            dates[5, 2] = cday52;
            dates[5, 3] = cday53;
            dates[5, 4] = cday54;
            dates[5, 5] = cday55;
            dates[5, 6] = cday56;
        }

        private void SystemEvents_TimeChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Redraw entry point used by the ComponentChanged and TimeChanged handlers; it only runs
        /// UpdateCalendar.
        /// </summary>
        protected void Refresh()
        {
            UpdateCalendar();
        }

        /// <summary>
        /// Handles a click on a day cell: it raises the main window, moves the view to the selected
        /// date's month if needed, then broadcasts the selection. Handled is set first so the click
        /// does not bubble on to parent elements.
        /// </summary>
        private void cday_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // The main window is only raised when it is a MainWindow; other hosts are left alone.
            if (Application.Current.MainWindow is MainWindow)
            {
                ((MainWindow)Application.Current.MainWindow).ShowWindow();
            }

            // When the clicked cell is a greyed day of an adjacent month, the view switches to
            // that month before the selection is announced.
            if (UcCalendarDate.CurrentMonth.Month != UcCalendarDate.SelectedDate.Month)
            {
                UcCalendarDate.CurrentMonth = UcCalendarDate.SelectedDate;
                UpdateCalendar();
            }

            // Raised after any month change, so listeners see the grid already showing the
            // selected date.
            XEventHandler.OnSelectedChanged(UcCalendarDate.SelectedDate);

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Skipped in the designer so that no skin files or settings are read at design time.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            UpdateCalendar();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            // The month arrows always appear on hover; the close and menu buttons only do so when
            // a host window is set.
            btnLeft.Visibility = Visibility.Visible;
            btnRight.Visibility = Visibility.Visible;
            if (ParentWindow != null)
            {
                btnClose.Visibility = Visibility.Visible;
                btnMenu.Visibility = Visibility.Visible;
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            // All four buttons are hidden on leave, whether or not they were shown.
            btnLeft.Visibility = Visibility.Hidden;
            btnRight.Visibility = Visibility.Hidden;
            btnClose.Visibility = Visibility.Hidden;
            btnMenu.Visibility = Visibility.Hidden;
        }

        private void UpdateCalendar()
        {
            if (SingleRow)
                this.UpdateSingleRow();
            else
                this.UpdateMultiRow();
            // UpdateLayout forces an immediate measure and arrange after the cells and grid
            // definitions have changed.
            this.UpdateLayout();
        }

        /// <summary>
        /// Single-row layout: one column per day of the current month, all on grid row 0, in a
        /// calendarGrid whose rows and columns are rebuilt on each call. The dates array is read as
        /// day / 7 and day % 7, so day index 30 (the 31st) uses dates[4, 2]; cells beyond the
        /// month's length are not added.
        /// </summary>
        private void UpdateSingleRow()
        {
            // The skin is loaded from the configured file on every update, so skin changes show on
            // the next redraw.
            Skin skin = Skin.InitSkinObj(Setting.Instance().AppSkinFilename);

            SingleRowForm objSingleRowForm = skin.ObjSingleRowForm;
            DateTime firstDateInMonth = new DateTime(UcCalendarDate.CurrentMonth.Year, UcCalendarDate.CurrentMonth.Month, 1);
            int daysInMonth = DateTime.DaysInMonth(UcCalendarDate.CurrentMonth.Year, UcCalendarDate.CurrentMonth.Month);

            mainGrid.RowDefinitions[0].Height = new GridLength(30, GridUnitType.Pixel);

            Background objBackgroud = objSingleRowForm.ObjBackground;

            if (ParentWindow != null)
            {
                // The host window takes the size of the skin's background.
                this.ParentWindow.Width = objBackgroud.Width;
                this.ParentWindow.Height = objBackgroud.Height;
            }

            // Row 0, row 8, column 0 and column 8 of mainGrid hold the background margins around
            // the content.
            mainGrid.RowDefinitions[0].Height = new GridLength(objBackgroud.MarginTop);
            mainGrid.RowDefinitions[8].Height = new GridLength(objBackgroud.MarginBottom);
            mainGrid.ColumnDefinitions[0].Width = new GridLength(objBackgroud.MarginLeft);
            mainGrid.ColumnDefinitions[8].Width = new GridLength(objBackgroud.MarginRight);

            // A negative bottom margin lets the day row extend BottomPadding pixels past its slot.
            calendarGrid.Margin = new Thickness(0, 0, 0, -objBackgroud.BottomPadding);

            tbkYear.Text = UcCalendarDate.CurrentMonth.ToString("yyyy");
            // The MMM format gives the abbreviated month name in the current culture.
            tbkMonth.Text = UcCalendarDate.CurrentMonth.ToString("MMM");

            Utils.SetFont(tbkYear, objSingleRowForm.ObjYear.Font);
            Utils.SetFont(tbkMonth, objSingleRowForm.ObjMonth.Font);

            // Children and definitions are cleared so that cells placed by an earlier call, in
            // either layout, are detached before they are added again.
            calendarGrid.Children.Clear();
            calendarGrid.ColumnDefinitions.Clear();
            calendarGrid.RowDefinitions.Clear();

            // Events are requested from the 1st through one second before the 43rd day, which
            // covers any month's length.
            CalendarManager.Instance().GetEvents(eventList, firstDateInMonth, firstDateInMonth.AddDays(42).AddSeconds(-1));

            for (int day = 0; day < daysInMonth; day++)
            {
                int row = day / 7;
                int column = day % 7;

                UcCalendarDate ucDate = dates[row, column];
                DateTime currentDateTime = firstDateInMonth.AddDays(day);

                Utils.SetFont(ucDate.lblDate, objSingleRowForm.ObjDay.Font);
                Utils.SetFont(ucDate.weekDay, objSingleRowForm.ObjWeekDay.Font);

                calendarGrid.ColumnDefinitions.Add(new ColumnDefinition());
                calendarGrid.Children.Add(ucDate);
                // Each cell goes into its own column, matching the column definition just added,
                // so the row ends up with exactly daysInMonth columns.
                ucDate.SetValue(Grid.ColumnProperty, day);
                ucDate.SetValue(Grid.RowProperty, 0);

                // Skin colors are stored as strings, converted to System.Drawing colors and then
                // copied channel by channel into WPF colors.
                System.Drawing.Color dColor = ImageProcessing.TransformStringToColor(objSingleRowForm.ObjDay.EventColor);
                ucDate.EventDayColor = Color.FromArgb(dColor.A, dColor.R, dColor.G, dColor.B);

                // Colors are chosen in this order: dates outside the current month are grey,
                // Saturdays and Sundays get the skin's weekend color, and other days get the day
                // font's color.
                if (currentDateTime.Month != UcCalendarDate.CurrentMonth.Month)
                {
                    ucDate.DateColor = Colors.Gray;
                }
                else if (currentDateTime.DayOfWeek == DayOfWeek.Saturday || currentDateTime.DayOfWeek == DayOfWeek.Sunday)
                {
                    dColor = ImageProcessing.TransformStringToColor(objSingleRowForm.ObjDay.WeekendColor);
                    ucDate.DateColor = Color.FromArgb(dColor.A, dColor.R, dColor.G, dColor.B);
                }
                else
                {
                    ucDate.DateColor = Color.FromArgb(objSingleRowForm.ObjDay.Font.ToRGBColor().A,
                        objSingleRowForm.ObjDay.Font.ToRGBColor().R, objSingleRowForm.ObjDay.Font.ToRGBColor().G, objSingleRowForm.ObjDay.Font.ToRGBColor().B);
                }
                ucDate.WeekDayColor = Color.FromArgb(objSingleRowForm.ObjWeekDay.Font.ToRGBColor().A, objSingleRowForm.ObjWeekDay.Font.ToRGBColor().R, objSingleRowForm.ObjWeekDay.Font.ToRGBColor().G, objSingleRowForm.ObjWeekDay.Font.ToRGBColor().B);
                ucDate.Shadow = skin.ObjSingleRowForm.ObjDay.Font.Shadow;

                // FindEventByDate reads the eventList fetched above for this cell's date.
                ucDate.Date = firstDateInMonth.AddDays(day);
                ucDate.Occurrences = FindEventByDate(ucDate.Date);
                ucDate.ShowDayOfWeek = true;
            }
        }

        /// <summary>
        /// Six-week grid: the first cell is the Sunday on or before the 1st, or the Monday on or
        /// before the 1st when the week starts on Monday, and the 42 cells run on from there row by
        /// row.
        /// </summary>
        private void UpdateMultiRow()
        {
            Setting setting = Setting.Instance();
            Skin skin = Skin.InitSkinObj(setting.AppSkinFilename);

            // The main instance always uses the Glass skin, which replaces the skin loaded from
            // the settings.
            if (IsMain)
                skin = Skin.LoadSkin(setting.AppSkinRootPath + @"Glass\skin.xml");

            CalendarForm calendar = skin.ObjCalendarForm;

            DateTime firstDateInMonth = new DateTime(UcCalendarDate.CurrentMonth.Year, UcCalendarDate.CurrentMonth.Month, 1);
            // DayOfWeek numbers Sunday as 0 through Saturday as 6, so this is the count of days
            // back to the Sunday of the first week.
            int dayOfWeekNum = (int)firstDateInMonth.DayOfWeek;

            if (ParentWindow != null)
            {
                CalendarForm objMultiRowForm = skin.ObjCalendarForm;
                this.ParentWindow.Width = objMultiRowForm.ObjBackground.Width;
                this.ParentWindow.Height = objMultiRowForm.ObjBackground.Height;
            }
            if (!this.IsMain)
            {
                // Non-main instances give mainGrid's first row a star height, so it takes a
                // proportional share of the space.
                mainGrid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
            }

            tbkYear.Text = UcCalendarDate.CurrentMonth.ToString("yyyy");
            tbkMonth.Text = UcCalendarDate.CurrentMonth.ToString("MMM");

            // Example: if the 1st is a Wednesday, dayOfWeekNum is 3 and the grid starts on the
            // Sunday three days earlier.
            DateTime weekDayBindingFrom = firstDateInMonth.AddDays(-dayOfWeekNum);
            // The header labels are rewritten for the chosen first day so that they stay aligned
            // with the cell dates counted from weekDayBindingFrom.
            if (Setting.Instance().ObjGeneralSetting.IsStartFromSunday)
            {
                lblWeekDay1.Content = "日";
                lblWeekDay2.Content = "一";
                lblWeekDay3.Content = "二";
                lblWeekDay4.Content = "三";
                lblWeekDay5.Content = "四";
                lblWeekDay6.Content = "五";
                lblWeekDay7.Content = "六";
            }
            else
            {
                lblWeekDay1.Content = "一";
                lblWeekDay2.Content = "二";
                lblWeekDay3.Content = "三";
                lblWeekDay4.Content = "四";
                lblWeekDay5.Content = "五";
                lblWeekDay6.Content = "六";
                lblWeekDay7.Content = "日";

                // With a Monday start the grid begins on the Monday on or before the 1st: one day
                // later, or six days earlier when the 1st is a Sunday.
                weekDayBindingFrom = weekDayBindingFrom.AddDays(dayOfWeekNum == 0 ? -6 : 1);
            }

            Utils.SetFont(tbkYear, calendar.ObjYear.Font);
            Utils.SetFont(tbkMonth, calendar.ObjMonth.Font);
            Utils.SetFont(this.lblWeekDay1, calendar.ObjWeekDay.Font);
            Utils.SetFont(this.lblWeekDay2, calendar.ObjWeekDay.Font);
            Utils.SetFont(this.lblWeekDay3, calendar.ObjWeekDay.Font);
            Utils.SetFont(this.lblWeekDay4, calendar.ObjWeekDay.Font);
            Utils.SetFont(this.lblWeekDay5, calendar.ObjWeekDay.Font);
            Utils.SetFont(this.lblWeekDay6, calendar.ObjWeekDay.Font);
            Utils.SetFont(this.lblWeekDay7, calendar.ObjWeekDay.Font);

            DateTime from = weekDayBindingFrom;
            // The fetch window matches the 42 days the cells cover, so the greyed days of adjacent
            // months also get their events.
            CalendarManager.Instance().GetEvents(eventList, from, from.AddDays(42).AddSeconds(-1));
            
            for (int row = 0; row < 6; row++)
            {
                for (int column = 0; column < 7; column++)
                {
                    UcCalendarDate ucDate = dates[row, column];
                    // Cell offset is row * 7 + column; with a Sunday start and the 1st on a
                    // Wednesday, dates[0, 3] is the 1st and dates[0, 0] is three days before it.
                    DateTime currentDateTime = weekDayBindingFrom.AddDays(row * 7 + column);

                    Utils.SetFont(ucDate.lblDate, calendar.ObjDay.Font);

                    System.Drawing.Color dColor = ImageProcessing.TransformStringToColor(calendar.ObjDay.EventColor);

                    ucDate.EventDayColor = Color.FromArgb(dColor.A, dColor.R, dColor.G, dColor.B);
                    // Same color order as the single-row layout, except that here the leading and
                    // trailing days of adjacent months do occur and are shown grey.
                    if (currentDateTime.Month != UcCalendarDate.CurrentMonth.Month)
                    {
                        ucDate.DateColor = Colors.Gray;
                    }
                    else if (currentDateTime.DayOfWeek == DayOfWeek.Saturday || currentDateTime.DayOfWeek == DayOfWeek.Sunday)
                    {
                        dColor = ImageProcessing.TransformStringToColor(calendar.ObjDay.WeekendColor);
                        ucDate.DateColor = Color.FromArgb(dColor.A, dColor.R, dColor.G, dColor.B);
                    }
                    else
                    {
                        ucDate.DateColor = Color.FromArgb(calendar.ObjDay.Font.ToRGBColor().A,
                            calendar.ObjDay.Font.ToRGBColor().R, calendar.ObjDay.Font.ToRGBColor().G, calendar.ObjDay.Font.ToRGBColor().B);
                    }

                    ucDate.WeekDayColor = Color.FromArgb(calendar.ObjWeekDay.Font.ToRGBColor().A,
                            calendar.ObjWeekDay.Font.ToRGBColor().R, calendar.ObjWeekDay.Font.ToRGBColor().G, calendar.ObjWeekDay.Font.ToRGBColor().B);

                    ucDate.Date = weekDayBindingFrom.AddDays(row * 7 + column);
                    ucDate.Occurrences = FindEventByDate(ucDate.Date);
                    // Weekday names are hidden in the grid cells because the header labels already
                    // show them.
                    ucDate.ShowDayOfWeek = false;

                }
            }
        }

        /// <summary>
        /// Returns the occurrences in eventList that cover the given day, comparing local calendar
        /// dates. An occurrence matches when its local start date is on or before the day and its
        /// local end, moved back one second, is on or after it. Example: start on day 10 at 09:00
        /// and end on day 12 at 00:00 give a last moment of day 11 at 23:59:59, so the occurrence
        /// shows on days 10 and 11 but not day 12.
        /// </summary>
        private List<Occurrence> FindEventByDate(DateTime dateTime)
        {
            List<Occurrence> eventDates = new List<Occurrence>();

            foreach (CalendarEvent calEvent in eventList)
            {
                Occurrence occurrence = calEvent.ObjOccurrence;
                DateTime eventTime = occurrence.Period.StartTime.UTC;
                eventTime = eventTime.ToLocalTime();

                // Occurrences that start after the day are skipped before their end time is read.
                if (eventTime.Date <= dateTime.Date)
                {
                    eventTime = occurrence.Period.EndTime.UTC;
                    eventTime = eventTime.ToLocalTime();
                    // Moving back one second makes an end exactly at midnight count toward the
                    // previous day.
                    eventTime = eventTime.AddSeconds(-1);
                }
                else
                {
                    continue;
                }

                if (eventTime.Date >= dateTime.Date)
                    eventDates.Add(occurrence);
            }

            return eventDates;
        }

        private void btnPre_Click(object sender, RoutedEventArgs e)
        {
            // AddMonths keeps the day of the month but clamps it to the length of the target
            // month.
            UcCalendarDate.CurrentMonth = UcCalendarDate.CurrentMonth.AddMonths(-1);
            UpdateCalendar();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            UcCalendarDate.CurrentMonth = UcCalendarDate.CurrentMonth.AddMonths(1);
            UpdateCalendar();
        }

        /// <summary>
        /// In normal mode this closes the application's main window. In sidebar mode it instead
        /// stores a sidebar-only appearance and requests a calendar refresh.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Setting sett = Setting.Instance();
            if (!sett.ObjGeneralSetting.SidebarMode)
            {
                Application.Current.MainWindow.Close();
            }
            else
            {
                AppearenceSetting appSetting = sett.ObjAppearenceSetting;

                // The three appearance flags are set together so that only the sidebar layout is
                // marked active.
                appSetting.Sidebar = true;
                appSetting.SingleLine = false;
                appSetting.Normal = false;
                sett.StoreSettings(null, appSetting, null, null, null, null);

                XEventHandler.ShouldRefresh(GUI.RefreshType.Calendar);
            }
        }

        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            // The menu button opens the control's context menu directly on a left click.
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Dispatches on the exact Header text of the clicked item, so changing a header in the
        /// XAML stops its branch from matching; only the align item is matched by reference. Forms
        /// held in a static field (MooCalendar or staticForm) are created and shown when that field
        /// is null, and otherwise activated.
        /// </summary>
        public void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;

            if (item.Header.ToString() == "日程编辑器")
            {
                if (Jalveren.BigCalendar.Forms.MainForm.MooCalendar == null)
                {
                    Jalveren.BigCalendar.Forms.MainForm.MooCalendar = new Jalveren.BigCalendar.Forms.MainForm(false);
                    Jalveren.BigCalendar.Forms.MainForm.MooCalendar.Show();
                }
                else
                {
                    Jalveren.BigCalendar.Forms.MainForm.MooCalendar.Activate();
                }
            }
            else if (item.Header.ToString() == "今日")
            {
                // The viewed month and the selection both move to today, and the grid redraws
                // before the selection is announced, the same order used for cell clicks.
                UcCalendarDate.CurrentMonth = DateTime.Now.Date;
                UcCalendarDate.SelectedDate = DateTime.Now.Date;
                UpdateCalendar();

                XEventHandler.OnSelectedChanged(UcCalendarDate.SelectedDate);
            }
            else if (item.Header.ToString() == "上一年")
            {
                UcCalendarDate.CurrentMonth = UcCalendarDate.CurrentMonth.AddYears(-1);
                UpdateCalendar();
            }
            else if (item.Header.ToString() == "下一年")
            {
                UcCalendarDate.CurrentMonth = UcCalendarDate.CurrentMonth.AddYears(1);
                UpdateCalendar();
            }
            else if (item.Header.ToString() == "管理日历")
            {
                if (FormCalendarManagement.staticForm == null)
                {
                    // The management form is given the calendar file path from the settings.
                    FormCalendarManagement.staticForm = new FormCalendarManagement(Setting.Instance().AppCalendarFile);
                    FormCalendarManagement.staticForm.Show();
                }
                else
                {
                    FormCalendarManagement.staticForm.Activate();
                }
            }
            else
            {
                if (item == miAlign)
                {
                    XEventHandler.OnAutoAlign();
                }
                else if (item.Header.ToString() == "常用日历")
                {
                    FormCommon form = new FormCommon();
                    // This form is shown modally, so the call returns only after it closes.
                    form.ShowDialog();
                }
                else if (item.Header.ToString() == "同步")
                {
                    CalendarManager.Instance().SyncCalendars();
                }
                else if (item.Header.ToString() == "设置")
                {
                    if (FormSetting.staticForm == null)
                    {
                        FormSetting.staticForm = new FormSetting();
                        FormSetting.staticForm.Show();
                    }
                    else
                    {
                        FormSetting.staticForm.Activate();
                    }
                }
                else if (item.Header.ToString() == "关于")
                {
                    if (FormAbout.staticForm == null)
                    {
                        FormAbout.staticForm = new FormAbout();
                        FormAbout.staticForm.Show();
                    }
                    else
                    {
                        FormAbout.staticForm.Activate();
                    }
                }
                else if (item.Header.ToString() == "小程序")
                {
                    if (FormQRcode.staticForm == null)
                    {
                        FormQRcode.staticForm = new FormQRcode();
                        FormQRcode.staticForm.Show();
                    }
                    else
                    {
                        FormQRcode.staticForm.Activate();
                    }
                }
                else if (item.Header.ToString() == "退出")
                {
                    Application.Current.MainWindow.Close();
                }
            }
        }

        /// <summary>
        /// Shared handler for the display toggles. Each branch writes the setting and requests a
        /// refresh only when the check state differs from the stored value, because
        /// UserControl_ContextMenuOpening assigns IsChecked from the settings and setting it to
        /// true raises Checked again. Every refresh request combines the Weather flag with the flag
        /// for the toggled section.
        /// </summary>
        private void MenuItem_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                Setting sett = Setting.Instance();
                GeneralSetting setting = sett.ObjGeneralSetting;

                if (sender == miCalendar)
                {
                    if (miCalendar.IsChecked != setting.DisplayCalendar)
                    {
                        // The key passed to StoreDisplay is a fixed string per toggle, and it need
                        // not match the menu item's name.
                        Setting.Instance().StoreDisplay("DisplayCalendar", miCalendar.IsChecked);
                        XEventHandler.ShouldRefresh(RefreshType.Weather | RefreshType.Calendar);
                    }
                }
                if (sender == miEvent)
                {
                    if (miEvent.IsChecked != setting.DisplayEvent)
                    {
                        Setting.Instance().StoreDisplay("DisplayAppointment", miEvent.IsChecked);
                        XEventHandler.ShouldRefresh(RefreshType.Weather | RefreshType.Appointment);
                    }
                }
                if (sender == miTask)
                {
                    if (miTask.IsChecked != setting.DisplayTodo)
                    {
                        Setting.Instance().StoreDisplay("DisplayTask", miTask.IsChecked);
                        XEventHandler.ShouldRefresh(RefreshType.Weather | RefreshType.Task);
                    }
                }
                if (sender == miWeather)
                {
                    if (miWeather.IsChecked != setting.DisplayWeather)
                    {
                        Setting.Instance().StoreDisplay("DisplayWeather", miWeather.IsChecked);
                        XEventHandler.ShouldRefresh(RefreshType.Weather | RefreshType.Layout);
                    }
                }
                if (sender == miMotto)
                {
                    if (miMotto.IsChecked != setting.DisplayMotto)
                    {
                        Setting.Instance().StoreDisplay("DisplayMotto", miMotto.IsChecked);
                        XEventHandler.ShouldRefresh(RefreshType.Weather | RefreshType.Motto);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures while storing or refreshing are logged rather than passed on to the
                // menu.
                SysLog.AddLog("Store display setting of weather: " + ex.Message);
           }
        }

        /// <summary>
        /// Prepares the menu just before it opens. Sidebar mode shows the calendar toggle and hides
        /// the event, task and align items; other modes do the reverse. Check states are copied
        /// from the settings here so that they reflect changes made elsewhere since the menu was
        /// last opened.
        /// </summary>
        private void UserControl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            GeneralSetting setting = Setting.Instance().ObjGeneralSetting;
            if (setting.SidebarMode)
            {
                miEvent.Visibility = Visibility.Collapsed;
                miTask.Visibility = Visibility.Collapsed;

                miCalendar.Visibility = Visibility.Visible;
                miCalendar.IsChecked = setting.DisplayCalendar;

            }
            else
            {
                miCalendar.Visibility = Visibility.Collapsed;

                miEvent.Visibility = Visibility.Visible;
                miTask.Visibility = Visibility.Visible;
                miEvent.IsChecked = setting.DisplayEvent;
                miTask.IsChecked = setting.DisplayTodo;
            }

            // The weather and motto toggles are shown in both modes, so their states are always
            // synced.
            miWeather.IsChecked = setting.DisplayWeather;
            miMotto.IsChecked = setting.DisplayMotto;
            if (Setting.Instance().ObjGeneralSetting.SidebarMode)
            {
                miAlign.Visibility = Visibility.Collapsed;   
            }
            else
            {
                miAlign.Visibility = Visibility.Visible;
            }
        }
    }
}

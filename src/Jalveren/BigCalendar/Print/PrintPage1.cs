/*
 * Lets the user pick a print layout (month, week, day or list), a start and end for the range and
 * a few drawing options, shows a one-page preview, and pages through the range when printing.
 * Control handlers write the chosen range into static fields and then call RefreshPreview, which
 * makes printPreviewControl regenerate its pages and call OnPrintPreviewPage. The fields are
 * static, so an instance built with the parameterless constructor reads the same range and,
 * through OnPrintPage, prints one page per month, week or day, or as many list pages as
 * PrintListView reports. OnPrintPage tracks its position in instance fields and resets them after
 * the last page, so the next job starts again at the range start. Display modes are told apart by
 * comparing localized resource strings, so displayType must hold exactly the text
 * Languages.GetResString returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Jalveren.BigCalendar.Controls;
using Jalveren.BigCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
namespace Jalveren.BigCalendar.Print
{
    /// <summary>
    /// Holds two kinds of state: static fields, shared by every instance, for the chosen range and
    /// options; and instance fields that track the page being printed.
    /// </summary>
    public class PrintPage1 : Form
    {
        /// <summary>
        /// 控制预览窗口显示状态,隐藏无用窗口
        /// </summary>
        #region 打印预览处理
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr FindWindow(string lpClassName,string lpWindowName);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern bool EnableWindow(IntPtr hwnd, bool enabled);
        /// <summary>
        /// Win32 ShowWindow command values, passed as nCmdShow.
        /// </summary>
        const int SW_HIDE = 0;
        const int SW_SHOWNORMAL = 1;
        const int SW_SHOW = 5;
        #endregion

        #region 定义变量
        /// <summary>
        /// 当前选中的日期
        /// </summary>
        private DateTime selectDate;
        public EventHandler RefreshCalendar;
        /// <summary>
        /// 当前的视图方式
        /// </summary>
        private static string displayType = Languages.GetResString("CCalendarPrint1DisplayMonth");
        /// <summary>
        /// 开始年和结束年
        /// </summary>
        public static int startYear, endYear;
        /// <summary>
        /// Instance copies of the static year range. OnPrintPage advances tempStartYear while
        /// paging across years and restores both from the statics after the last page. Field
        /// initializers run before the constructor body, so these first take whatever the statics
        /// hold when the instance is created.
        /// </summary>
        private int tempStartYear = startYear, tempEndYear = endYear;
        /// <summary>
        /// 开始周和结束周
        /// </summary>
        private static int startWeek, endWeek;
        /// <summary>
        /// 开始月和结束月
        /// </summary>
        public static int startMonth, endMonth;
        /// <summary>
        /// Month counterparts of the year copies; OnPrintPage sets tempEndMonth to 12 while paging
        /// through a year before the last one.
        /// </summary>
        private int tempStartMonth = startMonth, tempEndMonth = endMonth;
        /// <summary>
        /// 开始日期和结束日期
        /// </summary>
        private static DateTime startDate, endDate;
        /// <summary>
        /// 打印的周数和天数
        /// </summary>
        private int weekNo = startWeek;
        /// <summary>
        /// Advanced together with tempStartYear when week paging crosses into the next year.
        /// </summary>
        private int stYear;
        /// <summary>
        /// Day drawn in day mode. OnPrintPage steps it one day per page, and
        /// comboBox_StartTime_SelectedIndexChanged resets it to selectDate.
        /// </summary>
        private DateTime printDate = startDate;
        /// <summary>
        /// Written by the constructors, dateTimePicker1_ValueChanged and the day-mode branch of the
        /// end handler.
        /// </summary>
        private static int dayOfMonth, dayMonth, dayYear;
        /// <summary>
        /// zoomOrg keeps the preview zoom set in InitializeComponent; PrintPage1_Paint falls back
        /// to it when the slider is at 0.
        /// </summary>
        private double zoomChanged, zoomOrg;
        private CalendarListView calendarListView;
        /// <summary>
        /// 日历状态，缺省显示，为打印菜单上的状态值，与日历窗口上的状态值没关系
        /// </summary>
        private static bool calendarTitleStatus = true, colorSetStatus = false, sundayAsTheFirstOfWeek = true, smallMonthView = true;
        #endregion 定义变量
        #region 构造
        /// <summary>
        /// 构造
        /// </summary>

        public static CalendarManager objPrintCalendars;
        /// <summary>
        /// 日历列表中勾选的日历，预览和打印只画它们的事件
        /// </summary>
        public static List<CalendarInfo> checkedCalendars;
        /// <summary>
        /// Feeds printPreviewControl. Its PrintPage handler, OnPrintPreviewPage, draws a single
        /// page with the current settings.
        /// </summary>
        public PrintDocument printPrieviewDoc = new PrintDocument();
        /// <summary>
        /// Used for real output through OnPrintPage, which only the parameterless constructor
        /// attaches. InitializeComponent assigns a new PrintDocument to this field, so the dialog
        /// constructor replaces the instance made by this initializer.
        /// </summary>
        public PrintDocument printDocument = new PrintDocument();
        /// <summary>
        /// Settings singleton. Its IsStartFromSunday flag sets sundayAsTheFirstOfWeek and decides
        /// which week start GetWeekOfCurrDate uses.
        /// </summary>
        DesktopiCalendar.Kernel.Setting ObjSetting = DesktopiCalendar.Kernel.Setting.Instance();
        /// <summary>
        /// 其他界面点击打印调用的构造函数
        /// </summary>
        public PrintPage1()
        {
            // Builds no controls. It copies the static range chosen in a dialog instance into the
            // temp fields and hooks OnPrintPage, so printDocument can page through that range.
            tempStartYear = startYear;
            tempEndYear = endYear;
            tempStartMonth = startMonth;
            tempEndMonth = endMonth;
            // This constructor never assigns selectDate, so this reads the default DateTime.
            dayOfMonth = selectDate.Day;
            printDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);
        }
        /// <summary>
        /// Month and year of the page OnPrintPage draws next in month mode; both go back to
        /// startMonth and startYear after the last page.
        /// </summary>
        private int year = startYear;
        private int month = startMonth;
        /// <summary>
        /// Tells PrintWeekAndDayView whether to draw a day (true) or a week (false); it is set just
        /// before each view is built.
        /// </summary>
        private bool isDay = true;
        /// <summary>
        /// 其他界面点击打印调用的构造函数
        /// </summary>
        /// <param name="selectedDate"></param>
        /// <param name="viewType"></param>
        /// <param name="objCalendars"></param>
        /// \brief 初始化form，设置事件
        public PrintPage1(DateTime selectedDate, ViewType viewType, CalendarManager objCalendars)
        {
            // The controls must exist before the steps below place the list view beside label3 and
            // set the picker and spin values.
            InitializeComponent();
            calendarListView = new CalendarListView(true);
            calendarListView.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The calendar list is built in code and placed 16 pixels below label3's position,
            // under the Calendar heading.
            calendarListView.Location = label3.Location;
            calendarListView.Top += 16;
            calendarListView.Name = "calendarListView1";
            calendarListView.SelectedNodeItem = null;
            calendarListView.Size = new System.Drawing.Size(268, 128);
            calendarListView.TabIndex = 27;
            calendarListView.Title = "";
            this.Controls.Add(calendarListView);

            // Static so that other instances and IsIncludeData see the same calendar set.
            objPrintCalendars = objCalendars;
            // Snapshot of the list view's checked calendars; CheckedChanged takes a new one
            // whenever the user toggles a box.
            checkedCalendars = calendarListView.CheckedCalendars;
            this.selectDate = selectedDate;
            // The selected date sets the static start year, month and week that the range controls
            // use as defaults.
            startYear = this.selectDate.Date.Year;

            startMonth = this.selectDate.Date.Month;
            // GetWeekOfCurrDate returns one more than the culture week number, so startWeek here
            // is one past the week holding selectDate. The range handlers later subtract 1.
            startWeek = GetWeekOfCurrDate(this.selectDate);

            // Setting these spin values raises startOfweek_ValueChanged and
            // endOfWeek_ValueChanged. Those handlers act only if displayType, which still holds
            // its earlier static value here, is the week text.
            startOfweek.Value =  GetWeekOfCurrDate(this.selectDate);
            endOfWeek.Value =  GetWeekOfCurrDate(this.selectDate);
            // If the value changes, this raises dateTimePicker1_ValueChanged, which sets
            // startDate, startWeek and the day fields from selectDate.
            dateTimePicker1.Value = this.selectDate;
            dayOfMonth = this.selectDate.Day;
            // Fallback: a ViewType outside the four cases below leaves displayType as the enum
            // name, which matches none of the combo items.
            displayType = viewType.ToString();
            comboBox_DispType.Items.Clear();
            // Replaces the designer's fixed English items with localized ones in the same order:
            // month, week, day, list.
            comboBox_DispType.Items.AddRange(new object[] { Languages.GetResString("CCalendarPrint1DisplayMonth"), Languages.GetResString("CCalendarPrint1DisplayWeek"), Languages.GetResString("CCalendarPrint1DisplayDay"), Languages.GetResString("CCalendarPrint1DisplayList") });
            switch (viewType)
            {
                case ViewType.Month:
                    displayType = Languages.GetResString("CCalendarPrint1DisplayMonth");
                    break;
                case ViewType.Week:
                    displayType = Languages.GetResString("CCalendarPrint1DisplayWeek");
                    break;
                case ViewType.Day:
                    displayType = Languages.GetResString("CCalendarPrint1DisplayDay");
                    break;
                case ViewType.List:
                    displayType = Languages.GetResString("CCalendarPrint1DisplayList");
                    break;
            }
            calendarTitleStatus = true;
            colorSetStatus = false;
            // The week start follows the general setting; the other options go back to the
            // defaults of their checkboxes.
            sundayAsTheFirstOfWeek = ObjSetting.ObjGeneralSetting.IsStartFromSunday;
            smallMonthView = true;
            // Setting Text to a listed item raises comboBox_DispType_SelectedIndexChanged. That handler
            // fills the start and end lists and refreshes the preview.
            comboBox_DispType.Text = displayType;
            // Raises numericUpDown_StartTimeYear_ValueChanged. In month mode that handler looks up
            // both combo texts in monthDictionary, and the combo texts filled by the display-type
            // change just before make those lookups succeed.
            numericUpDown_StartTimeYear.Value = startYear;
            // The end year starts equal to the start year, and the end-year handler then
            // reconciles the two.
            numericUpDown_EndTimeYear.Value = startYear;
            lable_Unit.Text = Languages.GetResString("CCalendarPrint1DisplayMonths");
            // In month mode SetTheControlsValue selects the 'afterward' end option, so the
            // month-count box is shown in place of the end year.
            numericUpDown_EndTimeYear.Visible = false;
            zoomOrg = printPreviewControl.Zoom;
            // ResizeRedraw makes a resize repaint the whole form, which reruns PrintPage1_Paint
            // and applies the zoom again.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            calendarListView.CheckedChanged += new EventHandler(CheckedChanged);
            // This constructor wires only the preview document; it gives printDocument no
            // PrintPage handler.
            printPrieviewDoc.PrintPage += new PrintPageEventHandler(OnPrintPreviewPage);
            this.Paint += new PaintEventHandler(this.PrintPage1_Paint);
            this.printPreviewControl.Paint += new PaintEventHandler(this.printPreviewControl_Paint);
            this.InitStrings();
        }

        /// <summary>
        /// 初始化窗体上的各控件的文字显示
        /// </summary>
        private void InitStrings()
        {
            // Localizes only labels, checkboxes and buttons; the combo items are filled in the
            // constructor and in SetTheControlsValue.
            this.label1.Text = Languages.GetResString("CCalendarPrint1Display");
            this.label2.Text = Languages.GetResString("CCalendarPrint1Time");
            this.label6.Text = Languages.GetResString("CCalendarPrint1StartTime");
            this.label5.Text = Languages.GetResString("CCalendarPrint1EndTime");
            this.label3.Text = Languages.GetResString("CCalendarPrint1Calendar");
            this.label8.Text = Languages.GetResString("CCalendarPrint1Option");
            this.checkBox_SmallMonthCalendar.Text = Languages.GetResString("CCalendarPrint1SmallMonth");
            this.checkBox_CalendarTitle.Text = Languages.GetResString("CCalendarPrint1CalendarTitle");
            this.checkBox_ColorOfCalendar.Text = Languages.GetResString("CCalendarPrint1BlackWhite");
            this.button_Print1_Next.Text = Languages.GetResString("CCalendarPrint1Next");
            this.button_Print1_Cancel.Text = Languages.GetResString("CCalendarPrint1Cancel");
        }
        private void printPreviewControl_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// 打印预览相关处理
        /// </summary>
        private Dictionary<string, int> monthDictionary = new Dictionary<string, int>()
                {
                    {Languages.GetResString("CCalendarPrint1DisplayMonthJanuary"),1},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthFebruary"),2},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthMarch"),3},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthApril"),4},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthMay"),5},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthJune"),6},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthJuly"),7},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthAugust"),8},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthSeptember"),9},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthOctober"),10},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthNovember"),11},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthDecember"),12},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthCurrentMonth"),13},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthNextMonth"),14},
                    {Languages.GetResString("CCalendarPrint1DisplayMonthAfterward"),15}
                };
        /// <summary>
        /// Page being drawn, starting at 1. It goes back to 1 after the last page, and
        /// tempCountPage keeps the final value.
        /// </summary>
        private int countPage = 1;
        public int tempCountPage = 1;

        /// <summary>
        /// 打印时使用的调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">PrintPageEventArgs</param>
        /// \brief 打印ge, draw calendar view, 打印页码
        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            // On the first page of a SomePages job, the code jumps straight to FromPage by moving
            // the month, week or day forward FromPage - 1 steps.
            if (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && countPage == 1)
            {
                countPage = e.PageSettings.PrinterSettings.FromPage;
                if (displayType == Languages.GetResString("CCalendarPrint1DisplayMonth"))
                {
                    month = month + countPage - 1;
                    if (month > 12)
                    {
                        // Example: month 11 with FromPage 4 gives month 14. tempStartYear then
                        // gains (13 / 12) = 1, and month becomes 13 % 12 + 1 = 2.
                        tempStartYear = ((month - 1) / 12) + tempStartYear;
                        month = (month - 1) % 12 + 1;
                        year = tempStartYear;
                    }
                }
                else if (displayType == Languages.GetResString("CCalendarPrint1DisplayWeek"))
                {
                    weekNo = weekNo + countPage - 1;

                }
                else if (displayType == Languages.GetResString("CCalendarPrint1DisplayDay"))
                {
                    // Example: FromPage 3 starts printing two days after printDate.
                    printDate = printDate.AddDays(countPage - 1);
                }
            }
            // True when this page is the requested ToPage. It is checked after drawing, so the job
            // stops there whatever the range end is. It reads printDocument's settings rather than
            // e.PageSettings.
            bool isLastPrintPage = ((printDocument.PrinterSettings.PrintRange == PrintRange.SomePages)
                   & (countPage == printDocument.PrinterSettings.ToPage));
            Graphics graphics = e.Graphics;
            if (displayType == Languages.GetResString("CCalendarPrint1DisplayMonth"))
            {
                // A new PrintMonthView is built for each page and draws the month held in year and
                // month with the current static options.
                PrintMonthView printView = new PrintMonthView(year, month, objPrintCalendars, calendarTitleStatus, colorSetStatus, sundayAsTheFirstOfWeek, smallMonthView);

                bool landscape = printDocument.DefaultPageSettings.Landscape;
                Margins margins = printDocument.PrinterSettings.DefaultPageSettings.Margins;
                int width = e.PageBounds.Width;
                int height = e.PageBounds.Height;
                // Under a preview controller the page goes through the preview drawing path with
                // explicit page bounds; on a printer, DrawMonthView gets the whole
                // PrintPageEventArgs.
                if (printDocument.PrintController.IsPreview)
                {
                    printView.DrawPreviewMonthView(graphics, landscape, countPage, width, height, margins);
                }
                else
                {
                    printView.DrawMonthView(graphics, landscape, countPage, margins,e);
                }
                if (isLastPrintPage)
                {
                    // Resets the paging state so the next job on this instance starts at the range
                    // start again; the other end-of-range branches below do the same.
                    e.HasMorePages = false;
                    tempCountPage = countPage;
                    countPage = 1;
                    month = startMonth;
                    year = startYear;
                    tempStartYear = startYear;
                    tempEndYear = endYear;
                    tempStartMonth = startMonth;
                    tempEndMonth = endMonth;
                    return;
                }
                // Same year: one page per month up to endMonth. Example: startMonth 3 and endMonth
                // 5 print months 3, 4 and 5 as pages 1 to 3 and stop once month reaches 6.
                if (tempStartYear == tempEndYear)
                {
                    month++;
                    if (month <= endMonth)
                    {
                        e.HasMorePages = true;
                        countPage++;
                        return;
                    }
                    else
                    {
                        e.HasMorePages = false;
                        tempCountPage = countPage;
                        countPage = 1;
                        month = startMonth;
                        year = startYear;
                        tempStartYear = startYear;
                        tempEndYear = endYear;
                        tempStartMonth = startMonth;
                        tempEndMonth = endMonth;
                        return;
                    }
                }
                else if (tempStartYear < tempEndYear)
                {
                    tempEndMonth = 12;
                    countPage++;
                    month++;
                    if (month <= tempEndMonth)
                    {
                        e.HasMorePages = true;
                        return;
                    }
                    else
                    {
                        month = 1;
                        e.HasMorePages = true;
                        tempStartYear++;
                        year++;
                        return;
                    }
                }
            }
            else if (displayType == Languages.GetResString("CCalendarPrint1DisplayWeek"))
            {
                int width = e.PageBounds.Width;
                int height = e.PageBounds.Height;
                this.isDay = false;
                printPrieviewDoc.PrinterSettings.DefaultPageSettings.Margins = new Margins(50, 50, 30, 10);
                Margins margins = printPrieviewDoc.PrinterSettings.DefaultPageSettings.Margins;

                // Week pages are built from startDate and startWeek, and weekNo selects the week
                // drawn.
                PrintWeekAndDayView printView = new PrintWeekAndDayView(startDate, startWeek, calendarTitleStatus, colorSetStatus, sundayAsTheFirstOfWeek, smallMonthView,this.isDay);
                printView.PrintWeekView(graphics, e, weekNo);
                if (isLastPrintPage)
                {
                    e.HasMorePages = false;
                    tempCountPage = countPage;
                    countPage = 1;
                    month = startMonth;
                    year = startYear;
                    tempStartYear = startYear;
                    tempEndYear = endYear;
                    tempStartMonth = startMonth;
                    tempEndMonth = endMonth;
                    weekNo = startWeek;
                    return;
                }
                // Same year: one page per week from weekNo through endWeek inclusive. Example:
                // weekNo 10 and endWeek 12 give three pages.
                if (tempStartYear == tempEndYear)
                {
                    if (weekNo < endWeek)
                    {
                        e.HasMorePages = true;
                        countPage++;
                        weekNo++;
                        return;
                    }
                    else
                    {
                        e.HasMorePages = false;
                        tempCountPage = countPage;
                        countPage = 1;
                        month = startMonth;
                        year = startYear;
                        tempStartYear = startYear;
                        tempEndYear = endYear;
                        tempStartMonth = startMonth;
                        tempEndMonth = endMonth;
                        weekNo = startWeek;
                        return;
                    }
                }
                else if (tempStartYear < tempEndYear)
                {
                    // Across years, the limit is GetWeekOfCurrDate of 30 December in
                    // tempStartYear. Past it, weekNo keeps counting up, because
                    // dateTimePicker2_ValueChanged sets endWeek to startWeek plus the weeks
                    // between the two dates.
                    stYear = startDate.Year;
                    if (weekNo < GetWeekOfCurrDate(new System.DateTime(tempStartYear, 12, 30)))
                    {
                        e.HasMorePages = true;
                        countPage++;
                        weekNo++;
                        return;
                    }
                    else
                    {
                        // Moves paging into the next year, where the weeks go on counting up to
                        // endWeek.
                        e.HasMorePages = weekNo < endWeek;
                        weekNo++;
                        tempStartYear++;
                        stYear++;
                        countPage++;
                        return;
                    }
                }
            }
            else if (displayType == Languages.GetResString("CCalendarPrint1DisplayDay"))
            {
                int width = e.PageBounds.Width;
                int height = e.PageBounds.Height;
                // Day pages run from printDate to endDate, one page per day.
                this.isDay = true;
                printPrieviewDoc.PrinterSettings.DefaultPageSettings.Margins = new Margins(50, 50, 30, 10);
                Margins margins = printPrieviewDoc.PrinterSettings.DefaultPageSettings.Margins;

                PrintWeekAndDayView printView = new PrintWeekAndDayView(startDate, startWeek, calendarTitleStatus, colorSetStatus, sundayAsTheFirstOfWeek, smallMonthView, this.isDay);
                printView.DrawDayView(graphics, e, printDate);
                if (isLastPrintPage)
                {
                    e.HasMorePages = false;
                    tempCountPage = countPage;
                    countPage = 1;
                    printDate = startDate;
                    return;
                }
                // The comparison uses full DateTime values, so the time of day counts when
                // deciding whether another page follows.
                if (printDate < endDate)
                {
                    e.HasMorePages = true;
                    countPage++;
                    printDate = printDate.AddDays(1);
                    return;
                }
                else
                {
                    e.HasMorePages = false;
                    tempCountPage = countPage;
                    countPage = 1;
                    printDate = startDate;
                    return;
                }
            }
            else if (displayType == Languages.GetResString("CCalendarPrint1DisplayList"))
            {
                int width = e.PageBounds.Width;
                int height = e.PageBounds.Height;
                printPrieviewDoc.PrinterSettings.DefaultPageSettings.Margins = new Margins(50, 50, 30, 10);
                Margins margins = printPrieviewDoc.PrinterSettings.DefaultPageSettings.Margins;
                // PrintListView works out its own page count from the date range, and pages
                // continue while countPage is below TotalPage.
                PrintListView printView = new PrintListView(startDate, endDate, calendarTitleStatus, colorSetStatus);
                printView.DrawView(graphics, e, countPage);
                if (isLastPrintPage)
                {
                    e.HasMorePages = false;
                    tempCountPage = countPage;
                    countPage = 1;
                    printDate = startDate;
                    return;
                }
                if (countPage < printView.TotalPage)
                {
                    e.HasMorePages = true;
                    countPage++;
                    return;
                }
                else
                {
                    e.HasMorePages = false;
                    tempCountPage = countPage;
                    countPage = 1;
                    return;
                }
            }
        }
        /// <summary>
        /// 打印预览时使用的调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">PrintPageEventArgs</param>
        /// <!--预览区域绘制图像-->
        /// \brief 打印预览相关处理
        private void OnPrintPreviewPage(object sender, PrintPageEventArgs e)
        {
            Graphics graphics = e.Graphics;
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            // If no calendar has any event, the preview shows a gray page with a notice, hides the
            // zoom slider and disables Next. The check covers every calendar in objPrintCalendars,
            // whether checked or not.
            if (!IsIncludeData())
            {
                graphics.FillRectangle(Brushes.Gray, e.PageBounds);
                Font font = new Font("Microsoft YaHei", 25, FontStyle.Bold | FontStyle.Italic);
                graphics.DrawString("There is no data for Printing.", font, Brushes.White, e.PageBounds, format);
                font.Dispose();
                format.Dispose();
                trackBar_Zoom.Visible = false;
                button_Print1_Next.Enabled = false;
                graphics.Dispose();
                return;
            }
            format.Dispose();
            // The preview draws only one page: this handler never sets HasMorePages, so
            // printPreviewControl shows just the first page of the range.
            if (displayType == Languages.GetResString("CCalendarPrint1DisplayMonth"))
            {
                // The month preview always starts from startMonth and startYear, and it overwrites
                // the paging fields month and year.
                month = startMonth;
                year = startYear;
                PrintMonthView printView = new PrintMonthView(year, month, objPrintCalendars, calendarTitleStatus, colorSetStatus, sundayAsTheFirstOfWeek, smallMonthView);

                bool landscape = printPrieviewDoc.DefaultPageSettings.Landscape;
                int width = e.PageBounds.Width;
                int height = e.PageBounds.Height;
                // PrintDocument margins are in hundredths of an inch: half an inch left and right,
                // 0.3 at the top and 0.1 at the bottom.
                printPrieviewDoc.PrinterSettings.DefaultPageSettings.Margins = new Margins(50, 50, 30, 10);
                Margins margins = printPrieviewDoc.PrinterSettings.DefaultPageSettings.Margins;
                printView.DrawPreviewMonthView(graphics, landscape, countPage, width, height, margins);
                graphics.Dispose();
            }
            else if (displayType == Languages.GetResString("CCalendarPrint1DisplayWeek"))
            {
                bool landScape = printPrieviewDoc.DefaultPageSettings.Landscape;
                int width = e.PageBounds.Width;
                int height = e.PageBounds.Height;
                printPrieviewDoc.PrinterSettings.DefaultPageSettings.Margins = new Margins(50, 50, 30, 10);
                Margins margins = printPrieviewDoc.PrinterSettings.DefaultPageSettings.Margins;
                this.isDay = false;
                // The week preview builds its view from selectDate, while printing builds it from
                // startDate.
                PrintWeekAndDayView printView = new PrintWeekAndDayView(selectDate, startWeek, calendarTitleStatus, colorSetStatus, sundayAsTheFirstOfWeek, smallMonthView,this.isDay);
                printView.PrintWeekView(graphics, e, weekNo);
                graphics.Dispose();
            }
            else if (displayType == Languages.GetResString("CCalendarPrint1DisplayDay"))
            {
                this.isDay = true;
                // The day preview uses the constructor overload that takes no start week.
                PrintWeekAndDayView printView = new PrintWeekAndDayView(startDate, calendarTitleStatus, colorSetStatus, sundayAsTheFirstOfWeek, smallMonthView, this.isDay);
                printView.DrawDayView(graphics, e, printDate);
                graphics.Dispose();
            }
            else if (displayType == Languages.GetResString("CCalendarPrint1DisplayList"))
            {
                PrintListView printView = new PrintListView(startDate, endDate, calendarTitleStatus, colorSetStatus);
                // The list preview always draws page 1.
                printView.DrawView(graphics, e, 1);
                graphics.Dispose();
            }
        }
        #endregion 打印预览相关处理
        #region PrintPage1窗口事件
        /// <summary>
        /// 绘制窗口中打印预览区域边框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">PaintEventArgs</param>
        private void PrintPage1_Paint(object sender, PaintEventArgs e)
        {
            // Each repaint forces the preview document to landscape and applies the slider zoom at
            // 0.5 per step: slider value 3 gives 1.5, and value 0 restores zoomOrg.
            printPrieviewDoc.DefaultPageSettings.Landscape = true;
            zoomChanged = trackBar_Zoom.Value * 0.5;
            if (zoomChanged == 0)
            {
                printPreviewControl.Zoom = zoomOrg;
            }
            else
            {
                printPreviewControl.Zoom = zoomChanged;
            }
        }
        #endregion PrintPage1窗口事件
        #region PrintPage1控件相关事件处理
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Print1_Cancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// 下一步按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Print1_Next_Click(object sender, System.EventArgs e)
        {
            // Recomputes the end of an 'afterward' month range from the count box, since
            // numericUpDown_MonthCount has no ValueChanged handler. Example: startMonth 11 and a
            // count of 3 give sumMonth 13, so endYear moves one year on and endMonth becomes 1,
            // covering months 11, 12 and 1.
            if ((comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayMonth")) && (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthAfterward")))
            {
                endYear = startYear;
                endMonth = startMonth;
                int sumMonth = endMonth + (int.Parse(numericUpDown_MonthCount.Value.ToString()) - 1);
                while (sumMonth > 12)
                {
                    endYear += 1;
                    sumMonth = sumMonth - 12;
                }
                endMonth = sumMonth;
            }
            // The form is hidden, not closed, while PrintPage2 runs modally. The static range set
            // here stays in place for it, and the form closes once the dialog returns.
            this.Visible = false;
            PrintPage2 printPage2 = new PrintPage2();
            printPage2.StartPosition = FormStartPosition.CenterScreen;
            printPage2.ShowDialog();
            printPage2.Dispose();
            Close();
        }
        /// <summary>
        /// 窗口加载\heading, 刷新相关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintPage1_Load(object sender, EventArgs e)
        {
            // Assigning the document makes the control build its preview. HideProgress then hides
            // and disables any top-level window titled "Generating Previews".
            printPreviewControl.Document = printPrieviewDoc;
            HideProgress();

        }
        /// <summary>
        /// 显示打印类别
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void comboBox_DispType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the texts and items first lets SetTheControlsValue fill the lists for the
            // new mode; its Text assignments then raise the start and end handlers.
            comboBox_StartTime.Text = "";
            comboBox_EndTime.Text = "";
            comboBox_StartTime.Items.Clear();
            comboBox_EndTime.Items.Clear();
            SetTheControlsValue();
            RefreshPreview();
        }

        /// <summary>
        /// Setting the picker raises dateTimePicker2_ValueChanged when the value differs, which
        /// updates endDate and endWeek.
        /// </summary>
        public void SetListEndDate(DateTime endDateValue)
        {
            dateTimePicker2.Value = endDateValue;
        }

        /// <summary>
        ///起始时间选择后变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_StartTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All the range pickers are hidden first, and the branches below show only the one the
            // chosen start option needs.
            startOfweek.Visible = false;
            endOfWeek.Visible = false;
            dateTimePicker1.Visible = false;
            dateTimePicker2.Visible = false;
            //打印类别为月时，包括：下拉菜单的显示
            if (comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayMonth"))//打印类别为月
            {
                // Named months need the year box; 'current month' and 'next month' bring their own
                // year.
                if (comboBox_StartTime.Text != Languages.GetResString("CCalendarPrint1DisplayMonthCurrentMonth") && comboBox_StartTime.Text != Languages.GetResString("CCalendarPrint1DisplayMonthNextMonth"))
                {
                    numericUpDown_StartTimeYear.Visible = true;
                }
                else
                {
                    numericUpDown_StartTimeYear.Visible = false;
                }
                // 'Current month' and 'next month' take the month from the system clock, not from
                // selectDate. The end year moves forward if the end month would fall before the
                // start. Example: start month 10 and end month 3, with the end year not after the
                // start year, set the end year to start + 1.
                if (comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthCurrentMonth"))
                {
                    startMonth = DateTime.Now.Date.Month;
                    startYear = DateTime.Now.Date.Year;
                    if (endMonth < startMonth && (int.Parse(numericUpDown_EndTimeYear.Value.ToString()) <= startYear))
                    {
                        numericUpDown_EndTimeYear.Value = startYear + 1;
                    }
                    else if (endMonth >= startMonth && (int.Parse(numericUpDown_EndTimeYear.Value.ToString()) <= startYear))
                    {
                        numericUpDown_EndTimeYear.Value = startYear;
                    }
                }
                else if (comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthNextMonth"))
                {
                    // In December, 'next month' rolls over to January of the following year.
                    if (DateTime.Now.Date.Month == 12)
                    {
                        startYear = DateTime.Now.Date.Year + 1;
                        startMonth = 1;
                    }
                    else
                    {
                        startMonth = DateTime.Now.Date.Month + 1;
                        startYear = DateTime.Now.Date.Year;
                    }
                    if (endMonth < startMonth && (int.Parse(numericUpDown_EndTimeYear.Value.ToString()) <= startYear))
                    {
                        numericUpDown_EndTimeYear.Value = startYear + 1;
                    }
                    else if (endMonth >= startMonth && (int.Parse(numericUpDown_EndTimeYear.Value.ToString()) <= startYear))
                    {
                        numericUpDown_EndTimeYear.Value = startYear;
                    }
                }
                else if (comboBox_StartTime.Text != Languages.GetResString("CCalendarPrint1DisplayMonthCurrentMonth") && comboBox_StartTime.Text != Languages.GetResString("CCalendarPrint1DisplayMonthNextMonth") && comboBox_EndTime.Text != "")
                {
                    startMonth = monthDictionary[comboBox_StartTime.Text];
                    startYear = int.Parse(numericUpDown_StartTimeYear.Value.ToString());
                    if (numericUpDown_EndTimeYear.Visible)
                    {
                        if ((monthDictionary[comboBox_EndTime.Text] < monthDictionary[comboBox_StartTime.Text] && (numericUpDown_EndTimeYear.Value <= numericUpDown_StartTimeYear.Value))
                            || (numericUpDown_EndTimeYear.Value < numericUpDown_StartTimeYear.Value))
                        {
                            numericUpDown_EndTimeYear.Value = startYear + 1;
                        }
                        endYear = int.Parse(numericUpDown_EndTimeYear.Value.ToString());
                    }
                }
                // Runs only when the end text equals this literal, which is compared as it stands
                // rather than through Languages. It adds the whole count to the start month and
                // wraps at 12. Example: start month 5 with count 3 gives end month 8 of the same
                // year.
                if (comboBox_EndTime.Text == "From Nowon")
                {
                    endYear = startYear;
                    endMonth = startMonth;
                    int sumMonth = endMonth + (int.Parse(numericUpDown_MonthCount.Value.ToString()));
                    while (sumMonth >= 12)
                    {
                        endYear += 1;
                        sumMonth = sumMonth - 12;
                    }
                    endMonth = sumMonth;
                }

                // The paging fields follow the new start, so the preview and the next print begin
                // there.
                month = startMonth;
                year = startYear;
            }
            else if (comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayWeek"))
            {
                numericUpDown_StartTimeYear.Visible = false;
                if (comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayWeekByWeekNumber"))
                {
                    startOfweek.Visible = true;
                }
                else
                {
                    startOfweek.Visible = false;
                }
                if (comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayWeekByDate"))
                {
                    dateTimePicker1.Visible = true;
                }
                else
                {
                    dateTimePicker1.Visible = false;
                }


                // 'Current week' uses GetWeekOfCurrDate - 1, the culture week of selectDate. 'Next
                // week' uses the value without subtracting, which is one week later.
                if (comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayWeekCurrentWeek"))
                {
                    startYear = selectDate.Year;
                    startWeek = GetWeekOfCurrDate(selectDate) - 1;
                    tempStartYear = selectDate.Year;
                }
                if (comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayWeekNextWeek"))
                {
                    startYear = selectDate.Year;
                    startWeek = GetWeekOfCurrDate(selectDate);
                    tempStartYear = selectDate.Year;
                }
                if (comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayWeekByWeekNumber"))
                {
                    startYear = selectDate.Year;
                    startWeek = GetWeekOfCurrDate(selectDate) - 1;
                    tempStartYear = selectDate.Year;
                    // Showing startWeek in the spin box raises startOfweek_ValueChanged, which
                    // clamps it to the weeks of the year.
                    startOfweek.Value = startWeek;
                }
                if (comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayWeekByDate"))
                {
                    startWeek = GetWeekOfCurrDate(selectDate) - 1;
                    tempStartYear = selectDate.Year;
                    // If the value changes, this raises dateTimePicker1_ValueChanged, which works
                    // out startDate and startWeek again.
                    dateTimePicker1.Value = selectDate;
                }
                weekNo = startWeek;
            }
            else if (comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayDay") || comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayList"))
            {
                // Day and list modes share one 'by date' option; startDate itself comes from
                // dateTimePicker1_ValueChanged.
                if (comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayDayByDate"))
                {
                    dateTimePicker1.Visible = true;
                }
                if (comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayDayByDate"))
                {
                    startWeek = GetWeekOfCurrDate(selectDate);
                    tempStartYear = selectDate.Year;
                    dateTimePicker1.Value = selectDate;
                }
            }
            // Any change to the start restarts day paging at selectDate.
            printDate = selectDate;
            RefreshPreview();
        }
        /// <summary>
        /// 结束时间选择后变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_EndTime_SelectedIndexChanged(object sender, EventArgs e)
        {



            if (comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayMonth"))
            {
                // Shows the input the end option needs: the month count for 'afterward', the
                // end-year box for a named month, and nothing for the current or next month.
                if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthAfterward"))
                {
                    numericUpDown_EndTimeYear.Visible = false;
                    numericUpDown_MonthCount.Visible = true;
                    lable_Unit.Visible = true;
                    lable_Unit.Text = Languages.GetResString("CCalendarPrint1DisplayMonths");
                }
                else if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthCurrentMonth"))
                {
                    numericUpDown_MonthCount.Visible = false;
                    numericUpDown_EndTimeYear.Visible = false;
                    lable_Unit.Visible = false;
                }
                else if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthNextMonth"))
                {
                    numericUpDown_MonthCount.Visible = false;
                    numericUpDown_EndTimeYear.Visible = false;
                    lable_Unit.Visible = false;
                }
                else if (comboBox_EndTime.Text != Languages.GetResString("CCalendarPrint1DisplayMonthCurrentMonth") && comboBox_EndTime.Text != Languages.GetResString("CCalendarPrint1DisplayMonthNextMonth") && comboBox_EndTime.Text != Languages.GetResString("CCalendarPrint1DisplayMonthAfterward"))
                {
                    numericUpDown_EndTimeYear.Visible = true;
                    lable_Unit.Visible = false;
                    numericUpDown_MonthCount.Visible = false;
                }
                else
                {
                    numericUpDown_EndTimeYear.Visible = false;
                }
                // The start month itself is counted, hence the - 1. Example: start month 6 with
                // count 1 ends at month 6.
                if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthAfterward"))
                {
                    endYear = startYear;
                    endMonth = startMonth;
                    int sumMonth = endMonth + (int.Parse(numericUpDown_MonthCount.Value.ToString()) - 1);
                    while (sumMonth > 12)
                    {
                        endYear += 1;
                        sumMonth = sumMonth - 12;
                    }
                    endMonth = sumMonth;
                }
                else if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthNextMonth"))
                {
                    if (DateTime.Now.Date.Month == 12)
                    {
                        endYear = DateTime.Now.Date.Year + 1;
                        endMonth = 1;
                    }
                    else
                    {
                        endMonth = DateTime.Now.Date.Month + 1;
                        endYear = DateTime.Now.Date.Year;
                    }
                }
                else if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthCurrentMonth"))
                {
                    endMonth = DateTime.Now.Date.Month;
                    endYear = DateTime.Now.Date.Year;
                }
                else if (comboBox_EndTime.Text != Languages.GetResString("CCalendarPrint1DisplayMonthCurrentMonth") && comboBox_EndTime.Text != Languages.GetResString("CCalendarPrint1DisplayMonthAfterward") && comboBox_EndTime.Text != Languages.GetResString("CCalendarPrint1DisplayMonthNextMonth"))
                {
                    // For a named end month: if the start is the current or next month, the end
                    // year moves so the end stays after the start. Otherwise the start year moves
                    // instead. Example: end month 3 before start month 10 in the same year puts
                    // the start year one year earlier.
                    endMonth = monthDictionary[comboBox_EndTime.Text];
                    if ((comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthCurrentMonth")) || (comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthNextMonth")))
                    {
                        if (endMonth < startMonth && (int.Parse(numericUpDown_EndTimeYear.Value.ToString()) <= startYear))
                        {
                            numericUpDown_EndTimeYear.Value = startYear + 1;
                        }
                        else if (endMonth >= startMonth && (int.Parse(numericUpDown_EndTimeYear.Value.ToString()) <= startYear))
                        {
                            numericUpDown_EndTimeYear.Value = startYear;
                        }
                        endYear = int.Parse(numericUpDown_EndTimeYear.Value.ToString());
                        return;
                    }
                    else
                    {
                        endYear = int.Parse(numericUpDown_EndTimeYear.Value.ToString());
                        if (monthDictionary[comboBox_EndTime.Text] < monthDictionary[comboBox_StartTime.Text] && (numericUpDown_EndTimeYear.Value == numericUpDown_StartTimeYear.Value))
                        {
                            numericUpDown_StartTimeYear.Value = endYear - 1;
                        }
                        else if (numericUpDown_EndTimeYear.Value < numericUpDown_StartTimeYear.Value)
                        {
                            numericUpDown_StartTimeYear.Value = endYear;
                        }
                        startYear = int.Parse(numericUpDown_StartTimeYear.Value.ToString());
                    }
                }
            }
            else if (comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayWeek"))
            {
                // Week mode hides the month inputs and shows the week-number box or the date
                // picker, as the end option needs.
                numericUpDown_MonthCount.Visible = false;
                numericUpDown_EndTimeYear.Visible = false;
                lable_Unit.Visible = false;
                if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayWeekByDate"))
                {
                    dateTimePicker2.Visible = true;
                }
                else
                {
                    dateTimePicker2.Visible = false;
                }
                if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayWeekByWeekNumber"))
                {
                    endOfWeek.Visible = true;
                }
                else
                {
                    endOfWeek.Visible = false;
                }
                // Uses the same week arithmetic as the start options, stored in endWeek.
                if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayWeekCurrentWeek"))
                {
                    endYear = selectDate.Year;
                    endWeek = GetWeekOfCurrDate(selectDate) - 1;
                    tempEndYear = selectDate.Year;
                }
                if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayWeekNextWeek"))
                {
                    endYear = selectDate.Year;
                    endWeek = GetWeekOfCurrDate(selectDate);
                    tempEndYear = selectDate.Year;
                }
                if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayWeekByWeekNumber"))
                {
                    endYear = selectDate.Year;
                    endWeek = GetWeekOfCurrDate(selectDate) - 1;
                    tempEndYear = selectDate.Year;
                    endOfWeek.Value = endWeek;
                }
                if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayWeekByDate"))
                {
                    // Reads the end picker directly, so the end year comes from that date rather
                    // than from selectDate.
                    endDate = dateTimePicker2.Value;
                    endWeek= GetWeekOfCurrDate(endDate) - 1;
                    tempEndYear = endDate.Year;
                }
            }
            else if (comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayDay") || comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayList"))
            {
                if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayDayByDate"))
                {
                    dateTimePicker2.Visible = true;
                }
                if (comboBox_EndTime.Text == Languages.GetResString("CCalendarPrint1DisplayDayByDate"))
                {
                    // Takes endDate from the picker and then resets the picker to selectDate. If
                    // that changes the value, dateTimePicker2_ValueChanged runs and endDate
                    // becomes selectDate.
                    endDate = dateTimePicker2.Value;
                    dayYear =selectDate.Year;
                    dateTimePicker2.Value = selectDate;
                }
            }
        }
        /// <summary>
        /// 横向拖动改变打印预览时文档的显示比例,每拖动一格改变比例为0.5
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBar_Zoom_ValueChanged(object sender, EventArgs e)
        {
            // Refresh repaints the form, and PrintPage1_Paint applies the new zoom.
            this.Refresh();
        }
        /// <summary>
        /// Fills the start and end lists for the current display mode and picks default entries.
        /// Each Text assignment raises the matching SelectedIndexChanged handler, the start one
        /// before the end one.
        /// </summary>
        private void SetTheControlsValue()
        {
            if (comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayMonth"))//显示类别为月
            {
                comboBox_StartTime.Items.AddRange(new object[] { Languages.GetResString("CCalendarPrint1DisplayMonthCurrentMonth"), Languages.GetResString("CCalendarPrint1DisplayMonthNextMonth"), Languages.GetResString("CCalendarPrint1DisplayMonthJanuary"), Languages.GetResString("CCalendarPrint1DisplayMonthFebruary"), Languages.GetResString("CCalendarPrint1DisplayMonthMarch"), Languages.GetResString("CCalendarPrint1DisplayMonthApril"), Languages.GetResString("CCalendarPrint1DisplayMonthMay"), Languages.GetResString("CCalendarPrint1DisplayMonthJune"), Languages.GetResString("CCalendarPrint1DisplayMonthJuly"), Languages.GetResString("CCalendarPrint1DisplayMonthAugust"), Languages.GetResString("CCalendarPrint1DisplayMonthSeptember"), Languages.GetResString("CCalendarPrint1DisplayMonthOctober"), Languages.GetResString("CCalendarPrint1DisplayMonthNovember"), Languages.GetResString("CCalendarPrint1DisplayMonthDecember") });
                comboBox_EndTime.Items.AddRange(new object[] { Languages.GetResString("CCalendarPrint1DisplayMonthCurrentMonth"), Languages.GetResString("CCalendarPrint1DisplayMonthNextMonth"), Languages.GetResString("CCalendarPrint1DisplayMonthJanuary"), Languages.GetResString("CCalendarPrint1DisplayMonthFebruary"), Languages.GetResString("CCalendarPrint1DisplayMonthMarch"), Languages.GetResString("CCalendarPrint1DisplayMonthApril"), Languages.GetResString("CCalendarPrint1DisplayMonthMay"), Languages.GetResString("CCalendarPrint1DisplayMonthJune"), Languages.GetResString("CCalendarPrint1DisplayMonthJuly"), Languages.GetResString("CCalendarPrint1DisplayMonthAugust"), Languages.GetResString("CCalendarPrint1DisplayMonthSeptember"), Languages.GetResString("CCalendarPrint1DisplayMonthOctober"), Languages.GetResString("CCalendarPrint1DisplayMonthNovember"), Languages.GetResString("CCalendarPrint1DisplayMonthDecember"), Languages.GetResString("CCalendarPrint1DisplayMonthAfterward") });
                displayType = Languages.GetResString("CCalendarPrint1DisplayMonth");
                // The start list begins with 'current month' and 'next month', so month m sits at
                // index m + 1. Example: startMonth 1 selects index 2, January.
                comboBox_StartTime.Text = comboBox_StartTime.Items[startMonth + 1].ToString();
                comboBox_EndTime.Text = Languages.GetResString("CCalendarPrint1DisplayMonthAfterward");
                numericUpDown_StartTimeYear.Visible = true;
                numericUpDown_MonthCount.Visible = true;
                lable_Unit.Visible = true;
            }
            else if (comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayWeek"))
            {
                comboBox_StartTime.Items.Clear();
                comboBox_StartTime.Items.AddRange(new object[] { Languages.GetResString("CCalendarPrint1DisplayWeekCurrentWeek"), Languages.GetResString("CCalendarPrint1DisplayWeekNextWeek"), Languages.GetResString("CCalendarPrint1DisplayWeekByWeekNumber"), Languages.GetResString("CCalendarPrint1DisplayWeekByDate") });
                comboBox_EndTime.Items.Clear();
                comboBox_EndTime.Items.AddRange(new object[] { Languages.GetResString("CCalendarPrint1DisplayWeekCurrentWeek"), Languages.GetResString("CCalendarPrint1DisplayWeekNextWeek"), Languages.GetResString("CCalendarPrint1DisplayWeekByWeekNumber"), Languages.GetResString("CCalendarPrint1DisplayWeekByDate") });

                displayType = Languages.GetResString("CCalendarPrint1DisplayWeek");
                comboBox_StartTime.Text = comboBox_StartTime.Items[0].ToString();
                comboBox_EndTime.Text = comboBox_EndTime.Items[0].ToString();
            }
            else if (comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayDay"))
            {
                comboBox_StartTime.Items.AddRange(new object[] { Languages.GetResString("CCalendarPrint1DisplayDayByDate") });
                comboBox_EndTime.Items.Clear();
                comboBox_EndTime.Items.AddRange(new object[] { Languages.GetResString("CCalendarPrint1DisplayDayByDate") });
                displayType = Languages.GetResString("CCalendarPrint1DisplayDay");
                comboBox_StartTime.Text = comboBox_StartTime.Items[0].ToString();
                comboBox_EndTime.Text = comboBox_EndTime.Items[0].ToString();
            }
            else if (comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayList"))
            {
                comboBox_StartTime.Items.AddRange(new object[] { Languages.GetResString("CCalendarPrint1DisplayDayByDate") });
                comboBox_EndTime.Items.Clear();
                comboBox_EndTime.Items.AddRange(new object[] { Languages.GetResString("CCalendarPrint1DisplayDayByDate") });
                displayType = Languages.GetResString("CCalendarPrint1DisplayList");
                comboBox_StartTime.Text = comboBox_StartTime.Items[0].ToString();
                comboBox_EndTime.Text = comboBox_EndTime.Items[0].ToString();
            }
        }
        /// <summary>
        /// Reassigning the document and invalidating it makes printPreviewControl regenerate its
        /// pages, which calls OnPrintPreviewPage.
        /// </summary>
        public void RefreshPreview()
        {
            printPreviewControl.Document = printPrieviewDoc;
            printPreviewControl.InvalidatePreview();
        }
        /// <summary>
        /// 开始日期年份改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown_StartTimeYear_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the end year from coming before the start year. monthDictionary also holds the
            // current, next and afterward entries as 13 to 15, so those texts are found and
            // compare as later than any named month.
            if (displayType == Languages.GetResString("CCalendarPrint1DisplayMonth"))
            {
                startYear = int.Parse(numericUpDown_StartTimeYear.Value.ToString());
                if (monthDictionary[comboBox_EndTime.Text] < monthDictionary[comboBox_StartTime.Text] && (numericUpDown_EndTimeYear.Value == numericUpDown_StartTimeYear.Value))
                {
                    // Changing the end spin value raises numericUpDown_EndTimeYear_ValueChanged,
                    // which may in turn adjust the start year.
                    numericUpDown_EndTimeYear.Value = startYear + 1;
                }
                else if (numericUpDown_EndTimeYear.Value < numericUpDown_StartTimeYear.Value)
                {
                    numericUpDown_EndTimeYear.Value = startYear;
                }
                endYear = int.Parse(numericUpDown_EndTimeYear.Value.ToString());
            }
            RefreshPreview();
        }
        private void numericUpDown_EndTimeYear_ValueChanged(object sender, EventArgs e)
        {
            // A current or next month start has a fixed year, so the end year is corrected; with a
            // named start month, the start year is fitted to the end year instead. No preview
            // refresh follows this handler.
            if (displayType == Languages.GetResString("CCalendarPrint1DisplayMonth"))
            {
                if ((comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthCurrentMonth")) || (comboBox_StartTime.Text == Languages.GetResString("CCalendarPrint1DisplayMonthNextMonth")))
                {
                    if (endMonth < startMonth && (int.Parse(numericUpDown_EndTimeYear.Value.ToString()) <= startYear))
                    {
                        numericUpDown_EndTimeYear.Value = startYear + 1;
                    }
                    else if (endMonth >= startMonth && (int.Parse(numericUpDown_EndTimeYear.Value.ToString()) <= startYear))
                    {
                        numericUpDown_EndTimeYear.Value = startYear;
                    }
                    endYear = int.Parse(numericUpDown_EndTimeYear.Value.ToString());
                }
                else
                {
                    endYear = int.Parse(numericUpDown_EndTimeYear.Value.ToString());
                    if (monthDictionary[comboBox_EndTime.Text] < monthDictionary[comboBox_StartTime.Text] && (numericUpDown_EndTimeYear.Value == numericUpDown_StartTimeYear.Value))
                    {
                        numericUpDown_StartTimeYear.Value = endYear - 1;
                    }
                    else if (numericUpDown_EndTimeYear.Value < numericUpDown_StartTimeYear.Value)
                    {
                        numericUpDown_StartTimeYear.Value = endYear;
                    }
                    startYear = int.Parse(numericUpDown_StartTimeYear.Value.ToString());
                }
            }
        }
        #endregion PrintPage1控件相关事件处理
        #region Print相关处理
        void checkBox_CalendarTitle_CheckedChanged(object sender, EventArgs e)
        {
            // The option checkboxes update their static flag and invalidate the preview; the
            // document stays assigned.
            calendarTitleStatus = checkBox_CalendarTitle.Checked;
            printPreviewControl.InvalidatePreview();
        }
        void checkBox_ColorOfCalendar_CheckedChanged(object sender, EventArgs e)
        {
            colorSetStatus = checkBox_ColorOfCalendar.Checked;
            printPreviewControl.InvalidatePreview();
        }
        void checkBox_SmallMonthCalendar_CheckedChanged(object sender, EventArgs e)
        {
            smallMonthView = checkBox_SmallMonthCalendar.Checked;
            printPreviewControl.InvalidatePreview();
        }

        private void CheckedChanged(object sender, EventArgs e)
        {
            // Takes a new snapshot of the checked calendars and rebuilds the preview.
            checkedCalendars = calendarListView.CheckedCalendars;
            RefreshPreview();
        }
        #endregion Print相关处理
        /// <summary>
        /// 启动预览窗口
        /// </summary>
        public static void ShowProgress()
        {
            // Shows and enables the top-level window found by this title; FindWindow returns a
            // zero handle when no window matches.
            IntPtr ptr = FindWindow(null, "Generating Previews");
            ShowWindow(ptr, SW_SHOW);
            EnableWindow(ptr, true);
        }
        /// <summary>
        /// 关闭预览窗口
        /// </summary>
        public static void HideProgress()
        {
            IntPtr ptr = FindWindow(null, "Generating Previews");
            ShowWindow(ptr, SW_HIDE);
            EnableWindow(ptr, false);
        }
        public int GetWeekOfCurrDate(DateTime dt)
        {
            // Gives the week number under the current culture calendar's FirstFourDayWeek rule,
            // with weeks starting Monday or Sunday as the setting says, plus 1. Example: a date in
            // culture week 10 returns 11; callers subtract 1 to get the plain week number.
            int weekOfYear = 0;
            if (!ObjSetting.ObjGeneralSetting.IsStartFromSunday)
            {
                weekOfYear = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            }
            else
            {
                weekOfYear = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Sunday);

            }
            return weekOfYear + 1;
        }
        private void startOfweek_ValueChanged(object sender, EventArgs e)
        {
            if (displayType == Languages.GetResString("CCalendarPrint1DisplayWeek"))
            {
                // The limit is GetWeekOfCurrDate of 30 December minus 1, which is that date's week
                // number in selectDate's year.
                if (startOfweek.Value <= (GetWeekOfCurrDate(new System.DateTime(selectDate.Year, 12, 30)) - 1) && startOfweek.Value > 0)
                {
                    startWeek = Convert.ToInt32(startOfweek.Value);
                    tempStartYear = selectDate.Year;

                }
                // Out of range: Value is first set back to the previous startWeek, which raises
                // this handler again with an in-range value; startWeek is then clamped to the
                // limit.
                if (startOfweek.Value > (GetWeekOfCurrDate(new System.DateTime(selectDate.Year, 12, 30)) - 1))
                {
                    startOfweek.Value = startWeek;
                    startWeek = GetWeekOfCurrDate(new System.DateTime(selectDate.Year, 12, 30)) - 1;
                    tempStartYear = selectDate.Year;

                }
                if (startOfweek.Value <= 0)
                {
                    startWeek = 1;
                    tempStartYear = selectDate.Year;

                }
                // weekNo restarts from the new start week so that the preview and printing begin
                // there.
                weekNo = startWeek;
            }
            RefreshPreview();
        }
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            // startDate drives the week, day and list views, and startWeek is its culture week
            // number.
            startDate = dateTimePicker1.Value;
            startWeek = GetWeekOfCurrDate(startDate) - 1;
            tempStartYear = startDate.Year;
            dayYear = startDate.Year;
            dayMonth = startDate.Month;
            RefreshPreview();
        }
        private bool IsIncludeData()
        {
            // Returns true at the first calendar found with any event.
            foreach (CalendarCategory category in objPrintCalendars.ListCategory)
            {
                foreach (CalendarInfo calendar in category.ListItem)
                {
                    if (calendar.CalObject.Events.Count != 0)
                    {
                        return true;
                    }
                }
            }
            return false ;
        }

        private void endOfWeek_ValueChanged(object sender, EventArgs e)
        {
            if (displayType == Languages.GetResString("CCalendarPrint1DisplayWeek"))
            {
                // Same clamping as startOfweek_ValueChanged, applied to endWeek; no preview
                // refresh follows.
                if (endOfWeek.Value <= (GetWeekOfCurrDate(new System.DateTime(selectDate.Year, 12, 30)) - 1) && endOfWeek.Value > 0)
                {
                    endWeek = Convert.ToInt32(endOfWeek.Value);
                    tempEndYear = selectDate.Year;
                }
                if (endOfWeek.Value > (GetWeekOfCurrDate(new System.DateTime(selectDate.Year, 12, 30))-1))
                {
                    endOfWeek.Value = endWeek;
                    endWeek = GetWeekOfCurrDate(new System.DateTime(selectDate.Year, 12, 30)) - 1;
                    tempEndYear = selectDate.Year;
                }
                if (endOfWeek.Value <= 0)
                {
                    endWeek = 1;
                    tempEndYear = selectDate.Year;
                }
            }
        }
        private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
        {
            endDate = dateTimePicker2.Value;
            endWeek = GetWeekOfCurrDate(endDate) - 1;
            // When the end falls in a later year, endWeek is startWeek plus the whole weeks
            // between the Mondays of the two dates, so it runs past the year's last week number.
            // Example: startWeek 50 with Mondays 21 days apart gives endWeek 53.
            if (endDate.Year > startDate.Year)
            {
                 DateTime first=  GetNearestMonday(startDate);
                TimeSpan mondaysApart = GetNearestMonday(endDate) - first;
                int iweeks = (int)(mondaysApart.TotalDays / 7);
                endWeek = startWeek + iweeks;
            }
            // Only list mode refreshes the preview here.
            if (comboBox_DispType.Text == Languages.GetResString("CCalendarPrint1DisplayList"))
            {
                RefreshPreview();
            }
        }
        private DateTime GetNearestMonday(DateTime aDate)
        {
            // A Sunday moves forward one day; any other day walks back to the Monday on or before
            // it, and the time of day is dropped. Example: a Wednesday goes back two days.
            DateTime upDate = aDate;
            if (aDate.DayOfWeek == DayOfWeek.Sunday)
            {
                upDate = upDate.AddDays(1).Date;
                return upDate;

            }
            while (upDate.DayOfWeek != DayOfWeek.Monday)
                upDate = upDate.AddDays(-1);
            return upDate.Date;
        }

        private void PrintPage1_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        #region 窗体设计器生成的代码
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox comboBox_DispType;
        private Label label2;
        private Label label3;
        private Label label5;
        private Label label6;
        private ComboBox comboBox_StartTime;
        private Label label8;
        private CheckBox checkBox_ColorOfCalendar;
        private CheckBox checkBox_CalendarTitle;
        private PrintPreviewControl printPreviewControl;
        private Button button_Print1_Cancel;
        private Button button_Print1_Next;
        private TrackBar trackBar_Zoom;
        /// <summary>
        /// Minimum 1, so an 'afterward' range always covers at least the start month.
        /// </summary>
        private NumericUpDown numericUpDown_MonthCount;
        private ComboBox comboBox_EndTime;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        /// <summary>
        /// Both year boxes are limited to 1900 through 10000; the end box starts at 1901.
        /// </summary>
        private NumericUpDown numericUpDown_StartTimeYear;
        private NumericUpDown numericUpDown_EndTimeYear;
        private Label lable_Unit;
        private CheckBox checkBox_SmallMonthCalendar;
        private DateTimePicker dateTimePicker1;
        private DateTimePicker dateTimePicker2;
        /// <summary>
        /// Minimum 1, so the handler's branch for values of zero or less cannot be reached through
        /// the control.
        /// </summary>
        private NumericUpDown startOfweek;
        private NumericUpDown endOfWeek;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container; base.Dispose disposes the child controls, including
            // the list view added in code.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form: the preview fills the left side and the mode, range, calendar and
        /// option inputs sit on the right. The TrackBar keeps its default range of 0 to 10, so the
        /// zoom goes up to 5.0. Handlers are attached here, so values set later in the constructor
        /// fire them.
        /// </summary>
        private void InitializeComponent()
        {
            this.printDocument = new PrintDocument();
            this.label1 = new Label();
            this.comboBox_DispType = new ComboBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.comboBox_StartTime = new ComboBox();
            this.label8 = new Label();
            this.checkBox_ColorOfCalendar = new CheckBox();
            this.checkBox_CalendarTitle = new CheckBox();
            this.printPreviewControl = new PrintPreviewControl();
            this.button_Print1_Cancel = new Button();
            this.button_Print1_Next = new Button();
            this.trackBar_Zoom = new TrackBar();
            this.numericUpDown_MonthCount = new NumericUpDown();
            this.comboBox_EndTime = new ComboBox();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.pictureBox4 = new PictureBox();
            this.numericUpDown_StartTimeYear = new NumericUpDown();
            this.numericUpDown_EndTimeYear = new NumericUpDown();
            this.lable_Unit = new Label();
            this.checkBox_SmallMonthCalendar = new CheckBox();
            this.dateTimePicker1 = new DateTimePicker();
            this.dateTimePicker2 = new DateTimePicker();
            this.startOfweek = new NumericUpDown();
            this.endOfWeek = new NumericUpDown();
            ((ISupportInitialize)(this.trackBar_Zoom)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown_MonthCount)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown_StartTimeYear)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown_EndTimeYear)).BeginInit();
            ((ISupportInitialize)(this.startOfweek)).BeginInit();
            ((ISupportInitialize)(this.endOfWeek)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft YaHei", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(892, 28);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(64, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "Display";
            // 
            // comboBox_DispType
            // 
            this.comboBox_DispType.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.comboBox_DispType.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.comboBox_DispType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_DispType.Font = new Font("Microsoft YaHei", 8.25F);
            this.comboBox_DispType.ForeColor = Color.FromArgb(255, 128, 0);
            this.comboBox_DispType.FormattingEnabled = true;
            this.comboBox_DispType.Items.AddRange(new object[] { "Month", "Week", "Day", "List" });
            this.comboBox_DispType.Location = new Point(958, 27);
            this.comboBox_DispType.Margin = new Padding(4, 4, 4, 4);
            this.comboBox_DispType.Name = "comboBox_DispType";
            this.comboBox_DispType.Size = new Size(248, 29);
            this.comboBox_DispType.TabIndex = 5;
            this.comboBox_DispType.SelectedIndexChanged += new EventHandler(this.comboBox_DispType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft YaHei", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new Point(892, 75);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(47, 21);
            this.label2.TabIndex = 9;
            this.label2.Text = "Time";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft YaHei", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new Point(892, 213);
            this.label3.Margin = new Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(75, 21);
            this.label3.TabIndex = 11;
            this.label3.Text = "Calendar";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft YaHei", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new Point(892, 159);
            this.label5.Margin = new Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(80, 21);
            this.label5.TabIndex = 12;
            this.label5.Text = "End Time";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Microsoft YaHei", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new Point(890, 117);
            this.label6.Margin = new Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new Size(88, 21);
            this.label6.TabIndex = 12;
            this.label6.Text = "Start Time";
            // 
            // comboBox_StartTime
            // 
            this.comboBox_StartTime.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_StartTime.Font = new Font("Microsoft YaHei", 8.25F);
            this.comboBox_StartTime.FormattingEnabled = true;
            this.comboBox_StartTime.Location = new Point(975, 117);
            this.comboBox_StartTime.Margin = new Padding(4, 4, 4, 4);
            this.comboBox_StartTime.Name = "comboBox_StartTime";
            this.comboBox_StartTime.Size = new Size(163, 29);
            this.comboBox_StartTime.TabIndex = 14;
            this.comboBox_StartTime.SelectedIndexChanged += new EventHandler(this.comboBox_StartTime_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Microsoft YaHei", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new Point(892, 489);
            this.label8.Margin = new Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new Size(59, 21);
            this.label8.TabIndex = 15;
            this.label8.Text = "Option";
            // 
            // checkBox_ColorOfCalendar
            // 
            this.checkBox_ColorOfCalendar.AutoSize = true;
            this.checkBox_ColorOfCalendar.Font = new Font("Microsoft YaHei", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.checkBox_ColorOfCalendar.Location = new Point(946, 634);
            this.checkBox_ColorOfCalendar.Margin = new Padding(4, 4, 4, 4);
            this.checkBox_ColorOfCalendar.Name = "checkBox_ColorOfCalendar";
            this.checkBox_ColorOfCalendar.Size = new Size(125, 25);
            this.checkBox_ColorOfCalendar.TabIndex = 16;
            this.checkBox_ColorOfCalendar.Text = "Black/White";
            this.checkBox_ColorOfCalendar.UseVisualStyleBackColor = true;
            this.checkBox_ColorOfCalendar.CheckedChanged += new EventHandler(this.checkBox_ColorOfCalendar_CheckedChanged);
            // 
            // checkBox_CalendarTitle
            // 
            this.checkBox_CalendarTitle.AutoSize = true;
            this.checkBox_CalendarTitle.Checked = true;
            this.checkBox_CalendarTitle.CheckState = CheckState.Checked;
            this.checkBox_CalendarTitle.Font = new Font("Microsoft YaHei", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.checkBox_CalendarTitle.Location = new Point(946, 588);
            this.checkBox_CalendarTitle.Margin = new Padding(4, 4, 4, 4);
            this.checkBox_CalendarTitle.Name = "checkBox_CalendarTitle";
            this.checkBox_CalendarTitle.Size = new Size(135, 25);
            this.checkBox_CalendarTitle.TabIndex = 16;
            this.checkBox_CalendarTitle.Text = "Calendar title";
            this.checkBox_CalendarTitle.UseVisualStyleBackColor = true;
            this.checkBox_CalendarTitle.CheckedChanged += new EventHandler(this.checkBox_CalendarTitle_CheckedChanged);
            // 
            // printPreviewControl
            // 
            this.printPreviewControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.printPreviewControl.AutoZoom = false;
            this.printPreviewControl.BackColor = Color.DarkGray;
            this.printPreviewControl.BackgroundImageLayout = ImageLayout.Zoom;
            this.printPreviewControl.Location = new Point(18, 16);
            this.printPreviewControl.Margin = new Padding(4, 4, 4, 4);
            this.printPreviewControl.Name = "printPreviewControl";
            this.printPreviewControl.Size = new Size(834, 712);
            this.printPreviewControl.TabIndex = 17;
            this.printPreviewControl.UseAntiAlias = true;
            this.printPreviewControl.Zoom = 0.5D;
            // 
            // button_Print1_Cancel
            // 
            this.button_Print1_Cancel.Font = new Font("Microsoft YaHei", 8.25F);
            this.button_Print1_Cancel.Location = new Point(1152, 711);
            this.button_Print1_Cancel.Margin = new Padding(4, 4, 4, 4);
            this.button_Print1_Cancel.Name = "button_Print1_Cancel";
            this.button_Print1_Cancel.Size = new Size(112, 32);
            this.button_Print1_Cancel.TabIndex = 19;
            this.button_Print1_Cancel.Text = "Cancel";
            this.button_Print1_Cancel.UseVisualStyleBackColor = true;
            this.button_Print1_Cancel.Click += new EventHandler(this.button_Print1_Cancel_Click);
            // 
            // button_Print1_Next
            // 
            this.button_Print1_Next.Font = new Font("Microsoft YaHei", 8.25F);
            this.button_Print1_Next.Location = new Point(963, 711);
            this.button_Print1_Next.Margin = new Padding(4, 4, 4, 4);
            this.button_Print1_Next.Name = "button_Print1_Next";
            this.button_Print1_Next.Size = new Size(112, 32);
            this.button_Print1_Next.TabIndex = 19;
            this.button_Print1_Next.Text = "Next";
            this.button_Print1_Next.UseVisualStyleBackColor = true;
            this.button_Print1_Next.Click += new EventHandler(this.button_Print1_Next_Click);
            // 
            // trackBar_Zoom
            // 
            this.trackBar_Zoom.Location = new Point(618, 735);
            this.trackBar_Zoom.Margin = new Padding(4, 4, 4, 4);
            this.trackBar_Zoom.Name = "trackBar_Zoom";
            this.trackBar_Zoom.Size = new Size(156, 69);
            this.trackBar_Zoom.TabIndex = 20;
            this.trackBar_Zoom.ValueChanged += new EventHandler(this.trackBar_Zoom_ValueChanged);
            // 
            // numericUpDown_MonthCount
            // 
            this.numericUpDown_MonthCount.Location = new Point(1152, 156);
            this.numericUpDown_MonthCount.Margin = new Padding(4, 4, 4, 4);
            this.numericUpDown_MonthCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_MonthCount.Name = "numericUpDown_MonthCount";
            this.numericUpDown_MonthCount.Size = new Size(56, 28);
            this.numericUpDown_MonthCount.TabIndex = 21;
            this.numericUpDown_MonthCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // comboBox_EndTime
            // 
            this.comboBox_EndTime.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_EndTime.Font = new Font("Microsoft YaHei", 8.25F);
            this.comboBox_EndTime.FormattingEnabled = true;
            this.comboBox_EndTime.Location = new Point(975, 156);
            this.comboBox_EndTime.Margin = new Padding(4, 4, 4, 4);
            this.comboBox_EndTime.Name = "comboBox_EndTime";
            this.comboBox_EndTime.Size = new Size(163, 29);
            this.comboBox_EndTime.TabIndex = 14;
            this.comboBox_EndTime.SelectedIndexChanged += new EventHandler(this.comboBox_EndTime_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Silver;
            this.pictureBox1.Location = new Point(866, 16);
            this.pictureBox1.Margin = new Padding(4, 4, 4, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(2, 740);
            this.pictureBox1.TabIndex = 22;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = Color.DarkGray;
            this.pictureBox2.Location = new Point(936, 87);
            this.pictureBox2.Margin = new Padding(4, 4, 4, 4);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(376, 2);
            this.pictureBox2.TabIndex = 23;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = Color.Silver;
            this.pictureBox3.Location = new Point(963, 226);
            this.pictureBox3.Margin = new Padding(4, 4, 4, 4);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(346, 2);
            this.pictureBox3.TabIndex = 23;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = Color.Silver;
            this.pictureBox4.Location = new Point(946, 504);
            this.pictureBox4.Margin = new Padding(4, 4, 4, 4);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Size(363, 2);
            this.pictureBox4.TabIndex = 23;
            this.pictureBox4.TabStop = false;
            // 
            // numericUpDown_StartTimeYear
            // 
            this.numericUpDown_StartTimeYear.Location = new Point(1152, 118);
            this.numericUpDown_StartTimeYear.Margin = new Padding(4, 4, 4, 4);
            this.numericUpDown_StartTimeYear.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDown_StartTimeYear.Minimum = new decimal(new int[] { 1900, 0, 0, 0 });
            this.numericUpDown_StartTimeYear.Name = "numericUpDown_StartTimeYear";
            this.numericUpDown_StartTimeYear.Size = new Size(68, 28);
            this.numericUpDown_StartTimeYear.TabIndex = 21;
            this.numericUpDown_StartTimeYear.Value = new decimal(new int[] { 2000, 0, 0, 0 });
            this.numericUpDown_StartTimeYear.ValueChanged += new EventHandler(this.numericUpDown_StartTimeYear_ValueChanged);
            // 
            // numericUpDown_EndTimeYear
            // 
            this.numericUpDown_EndTimeYear.Location = new Point(1152, 156);
            this.numericUpDown_EndTimeYear.Margin = new Padding(4, 4, 4, 4);
            this.numericUpDown_EndTimeYear.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDown_EndTimeYear.Minimum = new decimal(new int[] { 1901, 0, 0, 0 });
            this.numericUpDown_EndTimeYear.Name = "numericUpDown_EndTimeYear";
            this.numericUpDown_EndTimeYear.Size = new Size(68, 28);
            this.numericUpDown_EndTimeYear.TabIndex = 21;
            this.numericUpDown_EndTimeYear.Value = new decimal(new int[] { 2000, 0, 0, 0 });
            this.numericUpDown_EndTimeYear.ValueChanged += new EventHandler(this.numericUpDown_EndTimeYear_ValueChanged);
            // 
            // lable_Unit
            // 
            this.lable_Unit.AutoSize = true;
            this.lable_Unit.Location = new Point(1214, 162);
            this.lable_Unit.Margin = new Padding(4, 0, 4, 0);
            this.lable_Unit.Name = "lable_Unit";
            this.lable_Unit.Size = new Size(0, 18);
            this.lable_Unit.TabIndex = 24;
            // 
            // checkBox_SmallMonthCalendar
            // 
            this.checkBox_SmallMonthCalendar.AutoSize = true;
            this.checkBox_SmallMonthCalendar.Checked = true;
            this.checkBox_SmallMonthCalendar.CheckState = CheckState.Checked;
            this.checkBox_SmallMonthCalendar.Font = new Font("Microsoft YaHei", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.checkBox_SmallMonthCalendar.Location = new Point(946, 543);
            this.checkBox_SmallMonthCalendar.Margin = new Padding(4, 4, 4, 4);
            this.checkBox_SmallMonthCalendar.Name = "checkBox_SmallMonthCalendar";
            this.checkBox_SmallMonthCalendar.Size = new Size(196, 25);
            this.checkBox_SmallMonthCalendar.TabIndex = 26;
            this.checkBox_SmallMonthCalendar.Text = "Small month calendar";
            this.checkBox_SmallMonthCalendar.UseVisualStyleBackColor = true;
            this.checkBox_SmallMonthCalendar.CheckedChanged += new EventHandler(this.checkBox_SmallMonthCalendar_CheckedChanged);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new Point(1152, 118);
            this.dateTimePicker1.Margin = new Padding(4, 4, 4, 4);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new Size(154, 28);
            this.dateTimePicker1.TabIndex = 27;
            this.dateTimePicker1.Visible = false;
            this.dateTimePicker1.ValueChanged += new EventHandler(this.dateTimePicker1_ValueChanged);
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Format = DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new Point(1152, 156);
            this.dateTimePicker2.Margin = new Padding(4, 4, 4, 4);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new Size(154, 28);
            this.dateTimePicker2.TabIndex = 28;
            this.dateTimePicker2.Visible = false;
            this.dateTimePicker2.ValueChanged += new EventHandler(this.dateTimePicker2_ValueChanged);
            // 
            // startOfweek
            // 
            this.startOfweek.Location = new Point(1152, 118);
            this.startOfweek.Margin = new Padding(4, 4, 4, 4);
            this.startOfweek.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.startOfweek.Name = "startOfweek";
            this.startOfweek.Size = new Size(63, 28);
            this.startOfweek.TabIndex = 29;
            this.startOfweek.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.startOfweek.ValueChanged += new EventHandler(this.startOfweek_ValueChanged);
            // 
            // endOfWeek
            // 
            this.endOfWeek.Location = new Point(1152, 156);
            this.endOfWeek.Margin = new Padding(4, 4, 4, 4);
            this.endOfWeek.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.endOfWeek.Name = "endOfWeek";
            this.endOfWeek.Size = new Size(63, 28);
            this.endOfWeek.TabIndex = 30;
            this.endOfWeek.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.endOfWeek.ValueChanged += new EventHandler(this.endOfWeek_ValueChanged);
            // 
            // PrintPage1
            // 
            this.AutoScaleDimensions = new SizeF(9F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1320, 778);
            this.Controls.Add(this.endOfWeek);
            this.Controls.Add(this.startOfweek);
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.checkBox_SmallMonthCalendar);
            this.Controls.Add(this.lable_Unit);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.numericUpDown_EndTimeYear);
            this.Controls.Add(this.numericUpDown_StartTimeYear);
            this.Controls.Add(this.numericUpDown_MonthCount);
            this.Controls.Add(this.trackBar_Zoom);
            this.Controls.Add(this.button_Print1_Next);
            this.Controls.Add(this.button_Print1_Cancel);
            this.Controls.Add(this.printPreviewControl);
            this.Controls.Add(this.checkBox_CalendarTitle);
            this.Controls.Add(this.checkBox_ColorOfCalendar);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.comboBox_EndTime);
            this.Controls.Add(this.comboBox_StartTime);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox_DispType);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.Name = "PrintPage1";
            this.Text = "打印";
            this.FormClosed += new FormClosedEventHandler(this.PrintPage1_FormClosed);
            this.Load += new EventHandler(this.PrintPage1_Load);
            this.Paint += new PaintEventHandler(this.PrintPage1_Paint);
            ((ISupportInitialize)(this.trackBar_Zoom)).EndInit();
            ((ISupportInitialize)(this.numericUpDown_MonthCount)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            ((ISupportInitialize)(this.pictureBox4)).EndInit();
            ((ISupportInitialize)(this.numericUpDown_StartTimeYear)).EndInit();
            ((ISupportInitialize)(this.numericUpDown_EndTimeYear)).EndInit();
            ((ISupportInitialize)(this.startOfweek)).EndInit();
            ((ISupportInitialize)(this.endOfWeek)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

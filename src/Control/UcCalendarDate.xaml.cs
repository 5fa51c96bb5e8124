/*
 * Renders one calendar day and shares a single selected date across all cells through static
 * state. Setting any display property reruns UpdateView, which rebuilds the day, weekday and lunar
 * texts and then calls UpdateMark. Changing the static SelectedDate raises a static event that
 * every loaded cell subscribes to, so each cell repaints its selection fill. Cells subscribe on
 * Loaded and unsubscribe on Unloaded, so only loaded cells react.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using DDay.iCal.Components;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// One day cell of the calendar: the day number (in EventDayColor when the day has
    /// occurrences), the weekday in single-row mode, an outline for today and a fill for the
    /// selected day; under the number the Chinese lunar date when 显示农历 is on. A left click selects the cell's
    /// Date before the host's handler runs.
    /// </summary>
    public partial class UcCalendarDate : UserControl
    {
        private static readonly string[] weekDayNames = { "日", "一", "二", "三", "四", "五", "六" };
        private static readonly ChineseLunisolarCalendar lunar = new ChineseLunisolarCalendar();
        private static readonly Brush selectedBrush = new SolidColorBrush(Color.FromArgb(0x60, 0x80, 0x80, 0x80));
        /// <summary>
        /// Static, so there is one selection for every cell. Assign through SelectedDate rather
        /// than this field, or no cell redraws.
        /// </summary>
        private static DateTime selectedDate = DateTime.Today;

        /// <summary>Raised when SelectedDate changes, so every cell redraws its mark.</summary>
        private static event Action SelectionChanged;

        public static DateTime SelectedDate
        {
            get { return selectedDate; }
            set
            {
                selectedDate = value;
                SelectionChanged?.Invoke();
            }
        }

        public static DateTime CurrentMonth { get; set; } = DateTime.Today;

        private Color eventDayColor = Colors.Gold;
        private Color dateColor = Colors.White;
        private Color weekDayColor = Colors.White;
        private bool shadow;
        private DateTime date = DateTime.Today;
        private List<Occurrence> occurrences = new List<Occurrence>();
        private bool showDayOfWeek;

        public UcCalendarDate()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes to the named elements lblDate,
            // weekDay, lunarDate and mark.
            UpdateView();
        }

        public Color EventDayColor { get { return eventDayColor; } set { eventDayColor = value; UpdateView(); } }
        public Color DateColor { get { return dateColor; } set { dateColor = value; UpdateView(); } }
        public Color WeekDayColor { get { return weekDayColor; } set { weekDayColor = value; UpdateView(); } }
        public DateTime Date { get { return date; } set { date = value; UpdateView(); } }
        public List<Occurrence> Occurrences { get { return occurrences; } set { occurrences = value; UpdateView(); } }
        public bool ShowDayOfWeek { get { return showDayOfWeek; } set { showDayOfWeek = value; UpdateView(); } }

        public bool Shadow
        {
            get { return shadow; }
            set
            {
                shadow = value;
                // Unlike the other setters, this one does not call UpdateView; only the effect on
                // the number changes.
                lblDate.Effect = value ? new DropShadowEffect { ShadowDepth = 1, BlurRadius = 2, Opacity = 0.8 } : null;
            }
        }

        private void UpdateView()
        {
            bool hasEvents = occurrences.Count > 0;
            lblDate.Text = date.Day.ToString();
            // Any occurrence at all switches the number to EventDayColor; the count itself is not
            // shown.
            lblDate.Foreground = new SolidColorBrush(hasEvents ? eventDayColor : dateColor);
            // DayOfWeek counts Sunday as 0, which matches the order of the name table.
            weekDay.Text = weekDayNames[(int)date.DayOfWeek];
            weekDay.Foreground = new SolidColorBrush(weekDayColor);
            weekDay.Visibility = showDayOfWeek ? Visibility.Visible : Visibility.Collapsed;
            // Read from the settings on each UpdateView, so a changed setting shows only once a
            // cell property is set again.
            bool showLunar = Setting.Instance().ObjGeneralSetting.ShowTraditional;
            lunarDate.Text = showLunar ? LunarText(date) : "";
            lunarDate.Foreground = new SolidColorBrush(dateColor);
            lunarDate.Visibility = showLunar ? Visibility.Visible : Visibility.Collapsed;
            UpdateMark();
        }

        /// <summary>初一 … 三十; on the first day of a lunar month its name, 正月 … 腊月, with 闰 for a leap month.</summary>
        private static string LunarText(DateTime day)
        {
            // leap is 0 in a year without a leap month. Otherwise, GetMonth numbers the leap month
            // and every later month one higher. For example, with leap 5, month 5 is the leap
            // fourth month and month 6 is the regular fifth.
            int month = lunar.GetMonth(day), leap = lunar.GetLeapMonth(lunar.GetYear(day)), d = lunar.GetDayOfMonth(day);
            if (d == 1)
                return (month == leap ? "闰" : "") + "正二三四五六七八九十冬腊"[(leap > 0 && month >= leap ? month - 1 : month) - 1] + "月";
            // Days 20 and 30 are special-cased because the tables would give 十十 and 廿十 for them.
            // Day 15 gives index 14/10 = 1 (十) and 14%10 = 4 (五), so 十五, and day 10 gives 初十.
            return d == 20 ? "二十" : d == 30 ? "三十" : "初十廿"[(d - 1) / 10].ToString() + "一二三四五六七八九十"[(d - 1) % 10];
        }

        private void UpdateMark()
        {
            // Compares date parts only, so a Date carrying a time of day still matches today and
            // the selection.
            mark.BorderBrush = date.Date == DateTime.Today ? new SolidColorBrush(dateColor) : null;
            mark.Background = date.Date == SelectedDate.Date ? selectedBrush : null;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The setter raises SelectionChanged, so every loaded cell, this one included,
            // repaints before the base handler runs.
            SelectedDate = Date;
            base.OnMouseLeftButtonDown(e);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing first keeps a cell that is loaded more than once from being subscribed
            // twice.
            SelectionChanged -= UpdateMark;
            SelectionChanged += UpdateMark;
            UpdateMark();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Otherwise the static event would hold the unloaded cell and keep repainting it.
            SelectionChanged -= UpdateMark;
        }
    }
}

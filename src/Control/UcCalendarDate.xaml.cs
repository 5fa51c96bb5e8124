using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using DDay.iCal.Components;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// One day cell of the calendar: the day number (in EventDayColor when the day has
    /// occurrences), the weekday in single-row mode, an outline for today and a fill for the
    /// selected day. A left click selects the cell's Date before the host's handler runs.
    /// </summary>
    public partial class UcCalendarDate : UserControl
    {
        private static readonly string[] weekDayNames = { "日", "一", "二", "三", "四", "五", "六" };
        private static readonly Brush selectedBrush = new SolidColorBrush(Color.FromArgb(0x60, 0x80, 0x80, 0x80));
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
                lblDate.Effect = value ? new DropShadowEffect { ShadowDepth = 1, BlurRadius = 2, Opacity = 0.8 } : null;
            }
        }

        private void UpdateView()
        {
            bool hasEvents = occurrences.Count > 0;
            lblDate.Text = date.Day.ToString();
            lblDate.Foreground = new SolidColorBrush(hasEvents ? eventDayColor : dateColor);
            weekDay.Text = weekDayNames[(int)date.DayOfWeek];
            weekDay.Foreground = new SolidColorBrush(weekDayColor);
            weekDay.Visibility = showDayOfWeek ? Visibility.Visible : Visibility.Collapsed;
            UpdateMark();
        }

        private void UpdateMark()
        {
            mark.BorderBrush = date.Date == DateTime.Today ? new SolidColorBrush(dateColor) : null;
            mark.Background = date.Date == SelectedDate.Date ? selectedBrush : null;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            SelectedDate = Date;
            base.OnMouseLeftButtonDown(e);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SelectionChanged -= UpdateMark;
            SelectionChanged += UpdateMark;
            UpdateMark();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            SelectionChanged -= UpdateMark;
        }
    }
}

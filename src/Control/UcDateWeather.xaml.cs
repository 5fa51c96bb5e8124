using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using DesktopiCalendar.Core;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// One forecast day: weekday name, weather icon and "low°/high°". An empty WeatherItem (no
    /// icon, no temperatures) shows only the day.
    /// </summary>
    public partial class UcDateWeather : UserControl
    {
        private static readonly string[] dayNames = { "周日", "周一", "周二", "周三", "周四", "周五", "周六" };

        public UcDateWeather()
        {
            InitializeComponent();
        }

        public void UpdateData(DateTime date, WeatherForecast.WeatherItem item)
        {
            bool empty = string.IsNullOrEmpty(item.Image) && item.LowTemperature == 0 && item.HighTemperature == 0;
            lblDay.Text = dayNames[(int)date.DayOfWeek];
            imgWeather.Source = string.IsNullOrEmpty(item.Image) ? null : new BitmapImage(new Uri(item.Image));
            lblTemp.Text = empty ? "" : string.Format("{0}°/{1}°", item.LowTemperature, item.HighTemperature);
        }
    }
}

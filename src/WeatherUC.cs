/*
 * Shows today's weather and the six days after it, refreshed by a background thread. The
 * constructor maps the six day controls into an array, applies skin fonts, subscribes to
 * visibility changes and starts the worker. The worker fetches a forecast, hands UI work to the
 * Dispatcher, then sleeps in short slices. The needUpdate flag is shared between the UI thread and
 * the worker: setting it (on refresh or a location change) cuts the current sleep short so the
 * next fetch comes within about 200 ms. The menu and hyperlink open the location picker or the
 * settings window.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar
{
    /// <summary>
    /// WeatherUC.xaml 的交互逻辑
    /// </summary>
    public partial class WeatherUC : UserControl
    {
        /// <summary>
        /// Slot i-1 holds the day i days after today, so slot 0 is tomorrow.
        /// </summary>
        DesktopiCalendar.Control.UcDateWeather[] ucDateWeathers = new DesktopiCalendar.Control.UcDateWeather[6];
        private Thread syncThread;
        public bool ShowCloseBtn { get; set; }
        /// <summary>
        /// Written by the UI thread and read and cleared by the worker inside Sleep.
        /// </summary>
        private bool needUpdate = false;

        public WeatherUC()
        {
            InitializeComponent();
            ShowCloseBtn = false;

            this.ucDateWeathers[0] = this.ucDay1;
            this.ucDateWeathers[1] = this.ucDay2;
            this.ucDateWeathers[2] = this.ucDay3;
            this.ucDateWeathers[3] = this.ucDay4;
            this.ucDateWeathers[4] = this.ucDay5;
            this.ucDateWeathers[5] = this.ucDay6;

            // The flag is already set when the worker first sleeps, so its first wait ends at once
            // and a second fetch follows.
            this.Refresh();

            // The event may be raised off the UI thread; Invoke moves the refresh there because it
            // touches controls.
            XEventHandler.VisibleChanged += delegate
            {
                this.Dispatcher.Invoke(() =>
                {
                    this.Refresh();
                });
            };

            this.syncThread = new Thread(this.ThreadFunc);
            // As a background thread, this never-ending loop does not keep the process alive after
            // the UI shuts down.
            this.syncThread.IsBackground = true;
            this.syncThread.Start();
        }

        /// <summary>
        /// Background loop that never exits, since running stays true. It fetches the forecast, then
        /// waits. After a success it waits the configured hours; after a failure it waits one more
        /// minute per consecutive failure, capped at 15, e.g. 1, 2, 3 ... 15, 15 minutes.
        /// </summary>
        private void ThreadFunc()
        {
            bool running = true;
            int failedCount = 0;

            while (running)
            {
                // The worker cannot touch controls directly, so the label update is queued to the
                // UI thread.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    lblLocation.Text = Setting.Instance().ObjWeather.cityname;
                }));

                WeatherForecast wf = new WeatherForecast(Setting.Instance().ObjWeather);
                WeatherForecast.Forecast forecast = wf.GetWeatherItems();
                int hours = Setting.Instance().ObjWeather.hours;
                // A zero or negative setting becomes one hour.
                if (hours <= 0)
                {
                    hours = 1;
                }

                if (forecast != null)
                {
                    failedCount = 0;

                    this.UpdateData(forecast);
                    // Converts hours to milliseconds, e.g. 3 becomes 10,800,000; int holds this
                    // for settings up to 596 hours.
                    hours = hours * 3600000;
                }
                else
                {
                    failedCount++;
                    if( failedCount > 15 )
                    {
                        failedCount = 15;
                    }
                    // The variable now holds milliseconds, e.g. a third straight failure gives
                    // 180,000.
                    hours = failedCount * 60 * 1000;
                }

                this.Sleep(hours);
            }
        }

        /// <summary>
        /// Waits in 200 ms slices and checks needUpdate before each one, so a request is noticed
        /// within one slice. The last slice is shortened, e.g. 500 ms runs as 200, 200, 100. A
        /// pending request is cleared when consumed, and zero or negative input returns at once.
        /// </summary>
        private void Sleep(int mseconds)
        {
            int step = 200;

            while (mseconds > 0)
            {
                if( this.needUpdate)
                {
                    this.needUpdate = false;
                    break;
                }

                if ( mseconds < step)
                {
                    step = mseconds;
                }

                Thread.Sleep(step);
                mseconds -= step;
            }
        }

        /// <summary>
        /// Reloads the skin from the configured file on every call and applies its fonts to the
        /// today, city and per-day labels.
        /// </summary>
        private void SetBackground()
        {
            Skin objSkin = Skin.InitSkinObj(Setting.Instance().AppSkinFilename);
            Background background = objSkin.ObjWetherForm.ObjBackground;

            Utils.SetFont(this.lblTodayTemp, objSkin.ObjWetherForm.TodayTemperature);
            Utils.SetFont(this.lblLocation, objSkin.ObjWetherForm.CityName);

            Utils.SetFont(this.ucDay1.lblDay, objSkin.ObjWetherForm.WeekdayName);
            Utils.SetFont(this.ucDay1.lblTemp, objSkin.ObjWetherForm.Temperature);

            Utils.SetFont(this.ucDay2.lblDay, objSkin.ObjWetherForm.WeekdayName);
            Utils.SetFont(this.ucDay2.lblTemp, objSkin.ObjWetherForm.Temperature);

            Utils.SetFont(this.ucDay3.lblDay, objSkin.ObjWetherForm.WeekdayName);
            Utils.SetFont(this.ucDay3.lblTemp, objSkin.ObjWetherForm.Temperature);

            Utils.SetFont(this.ucDay4.lblDay, objSkin.ObjWetherForm.WeekdayName);
            Utils.SetFont(this.ucDay4.lblTemp, objSkin.ObjWetherForm.Temperature);

            Utils.SetFont(this.ucDay5.lblDay, objSkin.ObjWetherForm.WeekdayName);
            Utils.SetFont(this.ucDay5.lblTemp, objSkin.ObjWetherForm.Temperature);

            Utils.SetFont(this.ucDay6.lblDay, objSkin.ObjWetherForm.WeekdayName);
            Utils.SetFont(this.ucDay6.lblTemp, objSkin.ObjWetherForm.Temperature);
        }

        /// <summary>
        /// Asks the worker to refetch early and reapplies skin fonts; it must run on the UI thread.
        /// </summary>
        protected virtual void Refresh()
        {
            this.needUpdate = true;
            this.SetBackground();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Only stores the setting and signals a weather refresh; this control does not hide
            // itself here.
            Setting.Instance().StoreDisplay("DisplayWeather", false);
            XEventHandler.ShouldRefresh(GUI.RefreshType.Weather);
        }

        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            this.contextMenu.IsOpen = true;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            // Menu items are told apart by comparing their header text with literal captions, so
            // changing a caption in the markup stops its branch from running.
            if (item.Header.ToString() == "更改地点")
            {
                DesktopiCalendar.LocationWindow window = new DesktopiCalendar.LocationWindow();
                window.Owner = Application.Current.MainWindow;
                if (window.ShowDialog() == true)
                {
                    // Setting needUpdate makes the worker fetch for the new location within one
                    // sleep slice.
                    Setting.Instance().StoreLocation(window.Location.AddressComponent.District, window.Location.ID.ToString(),window.Location.Country);
                    this.needUpdate = true;
                }
            }
            else if (item.Header.ToString() == "设置")
            {
                // The static field keeps a single settings window; a second click brings the
                // existing one forward.
                if (GUI.FormSetting.staticForm == null)
                {
                    GUI.FormSetting.staticForm = new GUI.FormSetting();
                    GUI.FormSetting.staticForm.Show();
                }
                else
                {
                    GUI.FormSetting.staticForm.Activate();
                }
            }
        }

        #region "事件处理"

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            this.lblLocation.Text = Setting.Instance().ObjWeather.cityname;

            // The buttons stay hidden until the pointer enters, as handled by OnMouseEnter and
            // OnMouseLeave.
            btnMenu.Visibility = Visibility.Hidden;
            btnClose.Visibility = Visibility.Hidden;
        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            this.btnClose.Visibility = Visibility.Visible;
            this.btnMenu.Visibility = Visibility.Visible;
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.btnClose.Visibility = Visibility.Hidden;
            this.btnMenu.Visibility = Visibility.Hidden;
        }

        #endregion

        #region "界面"

        /// <summary>
        /// Safe to call from the worker because all control updates are queued through BeginInvoke.
        /// Items are keyed by date: today's entry sets the icon and a low/high label, e.g. 12 and
        /// 20 give "12°/20°". Then, for each offset from 1 to Count-1, the matching day control
        /// gets that date's item or an empty item if the date is absent. A forecast of 7 items
        /// fills all six controls; fewer items leave the later controls unchanged.
        /// </summary>
        public void UpdateData(WeatherForecast.Forecast forecast)
        {
            if (forecast != null)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if( forecast.Items.ContainsKey( System.DateTime.Today) )
                    {
                        WeatherForecast.WeatherItem wt = forecast.Items[DateTime.Today];
                        if (string.IsNullOrEmpty(wt.Image))
                        {
                            this.imgToday.Source = null;
                        }
                        else
                        {
                            // The Image string is used as an absolute URI.
                            this.imgToday.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(wt.Image));
                        }
                        this.lblTodayTemp.Content = string.Format("{0}°/{1}°", wt.LowTemperature, wt.HighTemperature);
                    }

                    for ( int i = 1; i < forecast.Items.Count; i++)
                    {
                        DateTime date = DateTime.Today.AddDays(i);
                        if (forecast.Items.ContainsKey(date))
                        {
                            ucDateWeathers[i-1].UpdateData(date, forecast.Items[date]);
                        }
                        else
                        {
                            ucDateWeathers[i-1].UpdateData(date, new WeatherForecast.WeatherItem());
                        }
                    }


                }));
            }
        }

        #endregion

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // The static field prevents a second location window from opening through this link;
            // it is cleared once the modal dialog returns.
            if (DesktopiCalendar.LocationWindow.staticLocationWindow == null)
            {
                DesktopiCalendar.LocationWindow.staticLocationWindow = new DesktopiCalendar.LocationWindow();

                DesktopiCalendar.LocationWindow.staticLocationWindow.Owner = Application.Current.MainWindow;
                if (DesktopiCalendar.LocationWindow.staticLocationWindow.ShowDialog() == true)
                {
                    Setting.Instance().StoreLocation(DesktopiCalendar.LocationWindow.staticLocationWindow.Location.AddressComponent.District, DesktopiCalendar.LocationWindow.staticLocationWindow.Location.ID.ToString(), DesktopiCalendar.LocationWindow.staticLocationWindow.Location.Country);
                    this.needUpdate = true;
                }

                DesktopiCalendar.LocationWindow.staticLocationWindow = null;
            }
        }
    }
}

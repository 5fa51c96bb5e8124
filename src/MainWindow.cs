/*
 * Runs a WPF desktop sidebar and a small motto window. The MainWindow constructor wires up a tray
 * icon, an auto-hide timer and a one-second chime timer. Refresh reads the Setting and Skin
 * singletons to lay out the weather and calendar rows, and opens or closes the separate
 * single-line and normal calendar windows. When sidebar mode is off, it hands over to a
 * CalendarWindow and closes itself. Window_Loaded runs Refresh, creates the owned MottoWindow and
 * starts auto-hide. MottoWindow shows the configured motto text, can be dragged, and stores its
 * position through PositionManager.
 */
using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DesktopiCalendar.GUI;
using Application = System.Windows.Application;
using Color = System.Windows.Media.Color;
using GridLength = System.Windows.GridLength;
using MessageBox = System.Windows.MessageBox;
using Setting = DesktopiCalendar.Kernel.Setting;
using UserControl = System.Windows.Controls.UserControl;
using Window = System.Windows.Window;

namespace DesktopiCalendar
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private Control.TrayIcon trayIcon;
        private SingleWindow singleWindow;
        private CalendarWindow normalWindow;
        private MottoWindow mottoWindow;

        /// <summary>
        /// Auto-hide timer with two states told apart by its interval: at Interval it is waiting to
        /// hide, and at 50 ms it is sliding the grid out of view.
        /// </summary>
        private DispatcherTimer timer;
        private readonly double Interval = 5000;
        private System.Windows.Forms.Timer timerHourly = new System.Windows.Forms.Timer();
        /// <summary>
        /// Start of the hour (date plus whole hours) that was last chimed, so each hour is
        /// announced only once.
        /// </summary>
        private DateTime announcedHour;
        /// <summary>
        /// Kept in a field so Window_Closing can unsubscribe the same delegate from the static
        /// XEventHandler.VisibleChanged.
        /// </summary>
        private Action visibleChanged;

        public MainWindow()
        {
            InitializeComponent();
            // Sets the shared static selected date to today before the calendar control is used.
            Control.UcCalendarDate.SelectedDate = DateTime.Today;
            trayIcon = new TrayIcon(calendarUC, delegate (object sender, System.Windows.Forms.MouseEventArgs e)
            {
                // Right click opens the calendar control's context menu; the tray icon has no menu
                // of its own here.
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    calendarUC.contextMenu.IsOpen = true;
                    return;
                }
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // Left click brings the sidebar fully back and restarts the 5 s wait. The
                    // timer starts even with AutoHide off; its first tick then just stops it and
                    // resets the margin.
                    timer.Stop();
                    mainGrid.Margin = new Thickness(0);
                    mainSplitter.Visibility = Visibility.Visible;
                    timer.Interval = TimeSpan.FromMilliseconds(Interval);
                    timer.Start();
                    Utils.MinAllWindows();
                }
            });

            calendarUC.SingleRow = false;
            btnClose.Visibility = Visibility.Hidden;
            btnMenu.Visibility = Visibility.Hidden;
            // Initial height of the calendar row only; Refresh sets it again from the current
            // settings once the window is loaded.
            if (Setting.Instance().ObjAppearenceSetting.SingleLine)
            {
                mainGrid.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Pixel);
            }
            else
            {
                mainGrid.RowDefinitions[1].Height = new GridLength(270, GridUnitType.Pixel);
            }

            XEventHandler.VisibleChanged += visibleChanged = () =>
            {
                // The refresh is marshalled onto this window's dispatcher. The IsLoaded check
                // skips it for a window that has not loaded yet or has already closed.
                this.Dispatcher.Invoke(() =>
                {
                    if (this.IsLoaded)
                        this.Refresh();
                });
            };

            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(Interval);
            timer.IsEnabled = false;
            timer.Tick += delegate (object sender, EventArgs e)
            {
                if (Setting.Instance().ObjGeneralSetting.AutoHide)
                {
                    // Waiting state: while a context menu or a settings, skin or location window
                    // is open, the tick returns and keeps the 5 s interval, so hiding is tried
                    // again on a later tick. Otherwise the timer switches to 50 ms and the slide
                    // begins on the next tick.
                    if (timer.Interval == TimeSpan.FromMilliseconds(Interval))
                    {
                        if (calendarUC.contextMenu.IsOpen ||
                           eventUC.contextMenu.IsOpen ||
                           todoUC.contextMenu.IsOpen ||
                           weatherUC.contextMenu.IsOpen)
                        {
                            return;
                        }
                        if (FormSetting.staticForm != null || FormSkinEdit.staticForm != null || LocationWindow.staticLocationWindow != null)
                        {
                            return;
                        }
                        timer.Interval = TimeSpan.FromMilliseconds(50);
                        return;
                    }
                    else
                    {
                        // Each 50 ms tick pushes the grid 15 px further right, using a positive
                        // left margin and a matching negative right margin. For ActualWidth 300,
                        // margins go 15, 30 … 285; the next step (300) is not below 299, so the
                        // grid is clamped to 299 with 1 px still visible and the timer stops,
                        // about 20 ticks later.
                        Double currentMargin = mainGrid.Margin.Left + 15;
                        mainSplitter.Visibility = Visibility.Hidden;
                        if (currentMargin < (mainGrid.ActualWidth - 1))
                        {
                            mainGrid.Margin = new Thickness(currentMargin, 0, -currentMargin, 0);
                        }
                        else
                        {
                            mainGrid.Margin = new Thickness(mainGrid.ActualWidth - 1, 0, 1 - mainGrid.ActualWidth, 0);
                            timer.Stop();
                        }
                    }
                }
                else
                {
                    // With AutoHide turned off, any running timer just stops and the sidebar is
                    // restored to its full position.
                    timer.Stop();
                    mainGrid.Margin = new Thickness(0);
                    mainSplitter.Visibility = Visibility.Visible;
                }
            };

            // A WinForms timer polling every second; the tick compares the wall clock instead of
            // scheduling for the top of the hour.
            timerHourly.Interval = 1000;
            timerHourly.Tick += async delegate (object sender, EventArgs e)
            {
                Setting setting = Setting.Instance();
                DateTime date = new DateTime(DateTime.Now.Ticks);
                // The sound plays on the first one-second tick of minute 0, once per hour, even when
                // no tick lands on second 0.
                if (setting.ObjGeneralSetting.HourlyTimeAnnouncement && date.Minute == 0 && date.Date.AddHours(date.Hour) != announcedHour)
                {
                    // The hour is recorded before the file check, so a missing WAV file does not
                    // cause a retry on every tick of minute 0.
                    announcedHour = date.Date.AddHours(date.Hour);
                    try
                    {
                        if (!System.IO.File.Exists(setting.ObjGeneralSetting.ReminderWav))
                            return;
                        SoundPlayer simpleSound = new SoundPlayer();
                        simpleSound.SoundLocation = setting.ObjGeneralSetting.ReminderWav;
                        // Playback is cut off after 3 seconds by Stop. Any exception from loading
                        // or playing is swallowed, so a bad file does not reach the dispatcher.
                        simpleSound.LoadAsync();
                        simpleSound.Play();
                        await Task.Delay(3000);
                        simpleSound.Stop();
                    }
                    catch
                    {

                    }
                }
            };
            timerHourly.Start();
        }
        /// <summary>
        /// Restores the sidebar to full view and restarts the 5 s hide countdown, but only when
        /// AutoHide is on.
        /// </summary>
        public void ShowWindow()
        {
            timer.Stop();
            mainGrid.Margin = new Thickness(0);
            mainSplitter.Visibility = Visibility.Visible;
            timer.Interval = TimeSpan.FromMilliseconds(Interval);
            if (Setting.Instance().ObjGeneralSetting.AutoHide)
                timer.Start();
        }

        #region 自动检查更新
        private void StartCheckUpdate()
        {
            CheckUpdate checkUpdate = new CheckUpdate(Setting.Instance().ObjGeneralSetting.UpdateUrl, false);
            checkUpdate.OnResult += new EventHandler(SetCheckUpdateSetting);
            checkUpdate.Start();
        }

        private void SetCheckUpdateSetting(object sender, EventArgs e)
        {
            // CheckUpdate reports its outcome through the sender argument, which is cast to bool
            // here; any other sender type would throw.
            Setting.Instance().StoreCheckUpdate((bool)sender);
        }
        #endregion

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Order matters: Refresh may close this window (non-sidebar mode), and only after it
            // returns are the motto window, auto-hide and the update check set up.
            Utils.SetDesktop(this);

            this.Refresh();

            mottoWindow = new MottoWindow();
            mottoWindow.Owner = this;
            mottoWindow.Show();

            this.ShowWindow();

            //自动检查更新
            if (Setting.Instance().ObjGeneralSetting.CheckUpdate)
            {
                StartCheckUpdate();
            }

            // The width handler is attached only after loading, so from then on every resize of
            // mainGrid is written into the skin file.
            mainGrid.SizeChanged += new SizeChangedEventHandler(MainGrid_SizeChanged);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The sync thread is stopped, unless a mode switch made another window the main one,
            // and the tray icon disposed on close. The single-line window is closed explicitly as well.
            if (Application.Current.MainWindow == this) CalendarManager.Instance().StopSyncThread();
            trayIcon.Dispose();
            timerHourly.Dispose();
            // Detaches from the static event so later visibility changes no longer reach this
            // closed window.
            XEventHandler.VisibleChanged -= visibleChanged;
            if (singleWindow != null)
            {
                singleWindow.Close();
                singleWindow = null;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (sender == btnClose)
            {
                this.Close();
            }
            else if (sender == btnMenu)
            {
                calendarUC.contextMenu.IsOpen = true;
            }
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
        }

        #region 添加鼠标移入移出事件
        /// <summary>
        /// Hovering shows the close and menu buttons and cancels any pending or running slide,
        /// snapping the grid back into view.
        /// </summary>
        private void Window_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            btnClose.Visibility = Visibility.Visible;
            btnMenu.Visibility = Visibility.Visible;
            timer.Stop();
            mainGrid.Margin = new Thickness(0);
            mainSplitter.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Leaving rearms the timer at the 5 s interval, so hiding starts in its waiting state
        /// again.
        /// </summary>
        private void Window_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            btnClose.Visibility = Visibility.Hidden;
            btnMenu.Visibility = Visibility.Hidden;
            timer.Interval = TimeSpan.FromMilliseconds(Interval);
            if (Setting.Instance().ObjGeneralSetting.AutoHide)
                timer.Start();
        }
        #endregion

        /// <summary>
        /// Re-applies skin colours, row heights and companion windows from the current settings,
        /// then stretches the window over the working area of the chosen screen. It is called on
        /// load and on every VisibleChanged event.
        /// </summary>
        private void Refresh()
        {
            Setting setting = Setting.Instance();
            Skin objSkin = Skin.InitSkinObj(setting.AppSkinFilename);

            //侧边栏模式
            if (setting.ObjGeneralSetting.SidebarMode)
            {
                //背景色
                System.Drawing.Color bkClr = objSkin.ObjGeneralForm.BackgroundColor();
                System.Drawing.Color line = objSkin.ObjGeneralForm.LinesColor();
                mainGrid.Background = new SolidColorBrush(Color.FromArgb(bkClr.A, bkClr.R, bkClr.G, bkClr.B));
                leftLine.Background = new SolidColorBrush(Color.FromArgb(line.A, line.R, line.G, line.B));
                weatherLine.Background = leftLine.Background;
                calendarLine.Background = leftLine.Background;
                splitter.Background = leftLine.Background;

                //设置边栏宽度
                frameGrid.ColumnDefinitions[2].Width = new GridLength(objSkin.ObjGeneralForm.Width - 5, GridUnitType.Pixel);

                // With the Sidebar appearance, the calendar is shown in row 1 of this window, so
                // the separate single-line and normal windows are closed.
                if (setting.ObjAppearenceSetting.Sidebar)
                {
                    if (!setting.ObjGeneralSetting.DisplayCalendar)
                    {
                        mainGrid.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Pixel);
                    }
                    else
                    {
                        mainGrid.RowDefinitions[1].Height = new GridLength(270, GridUnitType.Pixel);
                    }
                    if (singleWindow != null) { singleWindow.Close(); singleWindow = null; }
                    if (normalWindow != null) { normalWindow.Close(); normalWindow = null; }
                }
                else
                {
                    // Otherwise row 1 is collapsed. Each separate window is closed if its own
                    // appearance flag or DisplayCalendar is off, and created if missing while both
                    // are on; SingleLine and Normal can both be open at once.
                    mainGrid.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Pixel);
                    if (singleWindow != null)
                    {
                        if (!setting.ObjAppearenceSetting.SingleLine || !setting.ObjGeneralSetting.DisplayCalendar)
                        {
                            singleWindow.Close(); singleWindow = null;
                        }
                    }
                    if (normalWindow != null)
                    {
                        if (!setting.ObjAppearenceSetting.Normal || !setting.ObjGeneralSetting.DisplayCalendar)
                        {
                            normalWindow.Close(); normalWindow = null;
                        }
                    }

                    if (setting.ObjGeneralSetting.DisplayCalendar)
                    {
                        if (singleWindow == null && setting.ObjAppearenceSetting.SingleLine)
                        {
                            singleWindow = new SingleWindow();
                            singleWindow.Owner = this;
                            singleWindow.Show();
                        }
                        if (normalWindow == null && setting.ObjAppearenceSetting.Normal)
                        {
                            normalWindow = new CalendarWindow(false);
                            normalWindow.Owner = this;
                            normalWindow.Show();
                        }
                    }
                }

                if (!setting.ObjGeneralSetting.DisplayWeather)
                {
                    mainGrid.RowDefinitions[0].Height = new GridLength(0, GridUnitType.Pixel);
                    weatherBorder.Visibility = Visibility.Hidden;
                }
                else
                {
                    mainGrid.RowDefinitions[0].Height = new GridLength(175, GridUnitType.Pixel);
                    weatherBorder.Visibility = Visibility.Visible;
                }
                // Turning AutoHide off in settings immediately stops any slide and shows the
                // sidebar fully.
                if (!setting.ObjGeneralSetting.AutoHide)
                {
                    timer.Stop();
                    mainGrid.Margin = new Thickness(0);
                    mainSplitter.Visibility = Visibility.Visible;
                }
            }//cw模式
            else
            {
                // Leaving sidebar mode: the new CalendarWindow is made Application.MainWindow
                // before this window closes, so Window_Closing sees it is no longer main and
                // leaves the sync thread running. Before load, Refresh just returns without
                // switching.
                if (this.IsLoaded)
                {
                    CalendarWindow win = new CalendarWindow(true);
                    Application.Current.MainWindow = win;
                    this.Close();
                    win.Show();
                }
                return;
            }

            // The setting is a 1-based screen number; values above the screen count fall back to
            // 1, then it is made 0-based. With two screens, 3 becomes 1, then index 0.
            int indx = Setting.Instance().ObjAppearenceSetting.Screen;
            if (indx > System.Windows.Forms.Screen.AllScreens.Length)
                indx = 1;
            indx--;
            // Converts device pixels to WPF units. For a 1920×1080 primary screen at 150%, the
            // working-area width 1920 divided by PrimaryScreenWidth 1280 gives 1.5, and Max keeps
            // the larger ratio. The screen's pixel rectangle is then divided by that factor.
            double scale = Math.Max(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / SystemParameters.PrimaryScreenWidth,
                System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height / SystemParameters.PrimaryScreenHeight);
            //屏幕分辨率处理
            this.Left = System.Windows.Forms.Screen.AllScreens[indx].WorkingArea.Left / scale;
            this.Top = System.Windows.Forms.Screen.AllScreens[indx].WorkingArea.Top / scale;
            this.Width = System.Windows.Forms.Screen.AllScreens[indx].WorkingArea.Width / scale;
            this.Height = System.Windows.Forms.Screen.AllScreens[indx].WorkingArea.Height / scale;
        }

        //窗体大小变化记录侧边栏宽度
        private void MainGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (sender == mainGrid)
            {
                // Stores the grid's current width as the skin's general form width. The null
                // arguments appear to leave the other skin sections as they are, and Refresh later
                // uses this value minus 5.
                Skin skin = Skin.InitSkinObj(Setting.Instance().AppSkinFilename);
                GeneralForm f = skin.ObjGeneralForm;
                f.Width = (int)mainGrid.ActualWidth;
                skin.StoreSkinSettings(null, null, null, null, null, null, f);
            }
        }

        #region 确保窗口始终置底
        /// <summary>
        /// Utils.SetBottom is called again each time the window is activated or changes state.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            Utils.SetBottom(this);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            Utils.SetBottom(this);
        }
        #endregion
    }

    /// <summary>
    /// MottoWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MottoWindow : Window
    {
        public MottoWindow()
        {
            InitializeComponent();
            // The saved position is applied in the constructor, before the window is shown.
            SetWindowLocation();

            // Refreshed only while loaded: a window CalendarWindow has closed stays subscribed, and
            // setting its Visibility would throw.
            XEventHandler.MottoChanged += () =>
            {
                this.Dispatcher.Invoke(() =>
                {
                    if (this.IsLoaded)
                    {
                        this.Refresh();
                    }
                });
            };
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            PositionManager.Instance.GetWindow(this.Title);
            Utils.SetDesktop(this);
            // In the designer, Refresh is skipped so no settings or skin files are read.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            this.Refresh();
        }

        /// <summary>
        /// On hover, the skin's background colour and a 1 px border make the window visible to
        /// grab; on leave, the background goes back to fully transparent and the border to 0.
        /// </summary>
        private void Window_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Skin objSkin = Skin.InitSkinObj(Setting.Instance().AppSkinFilename);

            //背景色
            System.Drawing.Color bkClr = objSkin.ObjGeneralForm.BackgroundColor();
            System.Drawing.Color border = objSkin.ObjGeneralForm.LinesColor();
            mainBorder.Background = new SolidColorBrush(Color.FromArgb(bkClr.A, bkClr.R, bkClr.G, bkClr.B));
            mainBorder.BorderThickness = new Thickness(1);
        }

        private void Window_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            mainBorder.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0x00, 0x20, 0x20, 0x20));
            mainBorder.BorderThickness = new Thickness(0);
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Any left-button press starts a window drag; OnLocationChanged then saves the new
            // position.
            DragMove();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Only moves after load are saved, so positions set during construction are not
            // written back. The coordinates are updated in memory, and serialization runs on a
            // background task off the UI thread.
            if (this.IsLoaded)
            {
                PositionManager.WindowPos wp = PositionManager.Instance.GetWindow(this.Title, null);
                wp.Coordinate.X = this.Left;
                wp.Coordinate.Y = this.Top;
                new Task(() => { PositionManager.Serialize(); }).Start();
            }
        }

        protected void SetWindowLocation()
        {
            // The one-argument lookup yields null when this title has no saved entry. The
            // two-argument call with a new WindowPos then creates one, so later lookups in
            // OnLocationChanged find it, and the window keeps its default startup location.
            PositionManager.WindowPos wp = PositionManager.Instance.GetWindow(this.Title);
            if (wp == null)
            {
                PositionManager.Instance.GetWindow(this.Title, new PositionManager.WindowPos());
                return;
            }
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.Left = wp.Coordinate.X;
            this.Top = wp.Coordinate.Y;
        }

        /// <summary>
        /// Applies the skin's motto font and size and the configured text, and hides the window
        /// when DisplayMotto is off.
        /// </summary>
        private void Refresh()
        {
            Setting setting = Setting.Instance();
            Skin objSkin = Skin.InitSkinObj(setting.AppSkinFilename);

            Utils.SetFont(tbkContent, objSkin.ObjMottoForm.Font);
            tbkContent.Text = setting.ObjMottoConfig.Content;

            if (Setting.Instance().ObjGeneralSetting.DisplayMotto)
            {
                this.Visibility = Visibility.Visible;
            }
            else
            {
                this.Visibility = Visibility.Hidden;
            }

            this.Width = objSkin.ObjMottoForm.Width;
            this.Height = objSkin.ObjMottoForm.Height;
        }
    }

}

using DDay.iCal;
using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace DesktopiCalendar
{
    /// <summary>
    /// CalendarWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CalendarWindow : Window
    {
        /// <summary>
        /// Drives the delayed return to transparency: OnMouseLeave restarts it and OnMouseEnter
        /// stops it. It ticks every 600 ms until the background has been cleared.
        /// </summary>
        protected DispatcherTimer timer;
        /// <summary>
        /// Only the main instance owns the tray icon, the companion windows and the global event
        /// subscriptions, and it keeps its skinned background on hover.
        /// </summary>
        bool isMainWindow;
        TrayIcon trayIcon;

        WeatherWindow weatherWindow = null;
        EventWindow eventWindow = null;
        TodoWindow todoWindow = null;
        MottoWindow mottoWindow = null;
        /// <summary>
        /// The subscribed lambdas are kept in fields so that Window_Closing can remove exactly
        /// these delegates from the shared events.
        /// </summary>
        Action visibleChanged, autoAlign;

        public CalendarWindow(bool isMain = false)
        {
            InitializeComponent();

            isMainWindow = isMain;
            calendarUC.SingleRow = false;
            calendarUC.ParentWindow = this;
            calendarUC.IsMain = isMain;

            // If the context menu is still open when the timer fires, the tick does nothing and
            // the timer stays running, so the check repeats every 600 ms until the menu is closed.
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(600);
            timer.IsEnabled = false;
            timer.Tick += (sender, e) =>
            {
                if (!calendarUC.contextMenu.IsOpen && !isMainWindow)
                {
                    this.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(0, 0, 0, 0));
                    timer.Stop();
                }
            };

            // Runs before the window is shown, so a saved position is applied from the start.
            // OnLocationChanged ignores this move because the window is not loaded yet.
            SetWindowLocation();

            if (isMainWindow)
            {
                //初始化选中的时间
                UcCalendarDate.SelectedDate = DateTime.Today;

                //托盘图标
                trayIcon = new TrayIcon(calendarUC,
                    new System.Windows.Forms.MouseEventHandler((sender, e) =>
                    {
                        // Right click on the tray icon opens the calendar's own context menu, and
                        // left click calls MinAllWindows.
                        if (e.Button == System.Windows.Forms.MouseButtons.Right)
                        {
                            calendarUC.contextMenu.IsOpen = true;
                        }
                        else if (e.Button == System.Windows.Forms.MouseButtons.Left)
                        {
                            Core.Utils.MinAllWindows();
                        }
                    })
                );
                XEventHandler.VisibleChanged += visibleChanged = () =>
                {
                    // Invoke runs the refresh on this window's UI thread, so the event can be
                    // raised from another thread. The IsLoaded check skips refreshes that arrive
                    // before the window is loaded.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        if (this.IsLoaded)
                        {
                            Refresh();
                        }
                    }));
                };
                XEventHandler.AutoAlign += autoAlign = () =>
                {
                    if (this.IsLoaded)
                    {
                        AutoAlign();
                    }
                };
            }
        }

        /// <summary>
        /// Brings the window in line with the current general settings. Each companion window is
        /// created only when its setting is on and none exists, and closed only when its setting is
        /// off and one exists, so repeated calls with unchanged settings do nothing.
        /// </summary>
        private void Refresh()
        {
            GeneralSetting setting = Kernel.Setting.Instance().ObjGeneralSetting;
            // In sidebar mode this window is replaced by a MainWindow, which becomes the
            // application's main window before this one closes. The method then returns without
            // touching skin or companions.
            if (setting.SidebarMode)
            {
                if (this.IsLoaded)
                {
                    MainWindow mainWindow = new MainWindow();
                    Application.Current.MainWindow = mainWindow;
                    this.Close();
                    mainWindow.Show();
                }
                return;
            }
            SetBackground();

            if (setting.DisplayWeather && weatherWindow == null)
            {
                weatherWindow = new WeatherWindow();
                // Setting Owner ties the companion to this window, so WPF closes it together with
                // its owner.
                weatherWindow.Owner = this;
                weatherWindow.Show();
            }
            else if (!setting.DisplayWeather && weatherWindow != null)
            {
                weatherWindow.Close();
                weatherWindow = null;
            }
            if (setting.DisplayEvent && eventWindow == null)
            {
                eventWindow = new EventWindow();
                eventWindow.Owner = this;
                eventWindow.Show();
            }
            else if (!setting.DisplayEvent && eventWindow != null)
            {
                eventWindow.Close();
                eventWindow = null;
            }
            if (setting.DisplayTodo && todoWindow == null)
            {
                todoWindow = new TodoWindow();
                todoWindow.Owner = this;
                todoWindow.Show();
            }
            else if (!setting.DisplayTodo && todoWindow != null)
            {
                todoWindow.Close();
                todoWindow = null;
            }
            if (setting.DisplayMotto && mottoWindow == null)
            {
                mottoWindow = new MottoWindow();
                mottoWindow.Owner = this;
                mottoWindow.Show();
            }
            else if (!setting.DisplayMotto && mottoWindow != null)
            {
                mottoWindow.Close();
                mottoWindow = null;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A saved coordinate of (0,0) is taken to mean no position has been stored yet, so the
            // main window then aligns automatically. Refresh runs first so that any enabled
            // companions exist before alignment.
            var posConfig = PositionManager.Instance.GetWindow(this.Title);
            if (isMainWindow)
            {
                //位置为0，则自动对齐
                Refresh();
                if (posConfig.Coordinate.X == 0 && posConfig.Coordinate.Y == 0)
                {
                    AutoAlign();
                }
            }

            //窗口置于桌面底层
            Utils.SetDesktop(this);
            // Both helpers are applied on every load; the activation and state-change handlers
            // repeat SetBottom so the window falls back behind others.
            Utils.SetBottom(this);
        }

        /// <summary>
        /// 设置窗口位置
        /// </summary>
        protected void SetWindowLocation()
        {
            // When there is no stored entry for this title, the two-argument GetWindow is called
            // with a new WindowPos and the method returns, leaving WPF's default startup location.
            PositionManager.WindowPos store = PositionManager.Instance.GetWindow(this.Title);
            if (store == null)
            {
                PositionManager.Instance.GetWindow(this.Title, new PositionManager.WindowPos());
                return;
            }
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
            this.Left = store.Coordinate.X;
            this.Top = store.Coordinate.Y;
        }

        #region 重写事件
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (isMainWindow)
            {
                return;
            }
            // Stopping the timer first prevents a pending tick from clearing the background just
            // set here.
            timer.Stop();
            var skin = Skin.InitSkinObj(Setting.Instance().AppSkinFilename);
            var backColor = skin.ObjGeneralForm.BackgroundColor();
            var lineColor = skin.ObjGeneralForm.LinesColor();
            this.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(backColor.A, backColor.R, backColor.G, backColor.B));
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Stop then Start restarts the interval, so the 600 ms always count from the latest
            // mouse leave.
            timer.Stop();
            timer.Start();
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Every position change after loading, including each step of a drag, updates the
            // stored coordinate and saves all positions on a background task.
            if (this.IsLoaded)
            {
                var window = PositionManager.Instance.GetWindow(this.Title);
                window.Coordinate.X = Left;
                window.Coordinate.Y = Top;
                //存储数据
                new System.Threading.Tasks.Task(() =>
                {
                    PositionManager.Serialize();
                }).Start();
            }
        }
        #endregion

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (isMainWindow)
            {
                // The sync thread is stopped only when this window is still the application's main
                // window. After a switch to sidebar mode, MainWindow has taken that role.
                if (Application.Current.MainWindow == this) CalendarManager.Instance().StopSyncThread();
                trayIcon.Dispose();
                XEventHandler.VisibleChanged -= visibleChanged;
                XEventHandler.AutoAlign -= autoAlign;
            }
        }

        /// <summary>
        /// The Glass skin is loaded by a fixed path, independent of the application's skin file
        /// used on hover. All image paths below are that skin folder plus the file name from the
        /// skin.
        /// </summary>
        private void SetBackground()
        {
            var setting = Setting.Instance();
            var skin = Skin.LoadSkin(setting.AppSkinRootPath + "Glass\\skin.xml");
            string skinPath = setting.AppSkinRootPath + "Glass\\";
            var background = skin.ObjCalendarForm.ObjBackground;
            var calendarForm = skin.ObjCalendarForm;

            //整体窗口设置
            this.Width = background.Width;
            this.Height = background.Height;
            //背景设置
            calendarUC.mainGrid.RowDefinitions[0].Height = new System.Windows.GridLength(background.MarginTop);
            calendarUC.mainGrid.RowDefinitions[8].Height = new System.Windows.GridLength(background.MarginBottom);
            calendarUC.mainGrid.ColumnDefinitions[0].Width = new System.Windows.GridLength(background.MarginLeft);
            calendarUC.mainGrid.ColumnDefinitions[8].Width = new System.Windows.GridLength(background.MarginRight);
            BitmapImage bitmapImage;
            if (!string.IsNullOrEmpty(skin.ObjCalendarForm.ObjBackground.Bitmap))
            {
                calendarUC.mainBorder.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri(skinPath + skin.ObjCalendarForm.ObjBackground.Bitmap, UriKind.Absolute));
                // The same margins are passed as the image margin, so the border can keep those
                // edges of the bitmap fixed while the middle stretches.
                calendarUC.mainBorder.ImageMargin = new Thickness(background.MarginLeft, background.MarginTop, background.MarginRight, background.MarginBottom);
            }
            else
            {
                // Without a skin bitmap the border gets an almost invisible dark brush, with alpha
                // 1 of 255.
                calendarUC.mainBorder.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(1, 32, 32, 32));
                calendarUC.mainBorder.Image = null;
            }
            //容器设置
            calendarUC.calendarGrid.Margin = new Thickness(0, 0, 0, -background.BottomPadding);
            //顶部
            //左箭头
            bitmapImage = new BitmapImage(new Uri(skinPath + skin.ObjCalendarForm.ObjPreBtn.Img, UriKind.Absolute));
            // One bitmap serves the normal, hover and pressed states, so the button looks the same
            // in all three. The same pattern is repeated for the right, close and menu buttons.
            calendarUC.btnLeft.NormalImage
                = calendarUC.btnLeft.HoverImage
                = calendarUC.btnLeft.PressedImage
                = bitmapImage;
            calendarUC.btnLeft.Width = skin.ObjCalendarForm.ObjPreBtn.Width;
            calendarUC.btnLeft.Height = skin.ObjCalendarForm.ObjPreBtn.Height;
            //右箭头
            bitmapImage = new BitmapImage(new Uri(skinPath + skin.ObjCalendarForm.ObjNxtBtn.Img, UriKind.Absolute));
            calendarUC.btnRight.NormalImage
                = calendarUC.btnRight.HoverImage
                = calendarUC.btnRight.PressedImage
                = bitmapImage;
            calendarUC.btnRight.Width = skin.ObjCalendarForm.ObjNxtBtn.Width;
            calendarUC.btnRight.Height = skin.ObjCalendarForm.ObjNxtBtn.Height;
            //关闭按钮
            bitmapImage = new BitmapImage(new Uri(skinPath + skin.ObjCalendarForm.ObjCloseBtn.Img, UriKind.Absolute));
            calendarUC.btnClose.NormalImage
                = calendarUC.btnClose.HoverImage
                = calendarUC.btnClose.PressedImage
                = bitmapImage;
            calendarUC.btnClose.Width = skin.ObjCalendarForm.ObjCloseBtn.Width;
            calendarUC.btnClose.Height = skin.ObjCalendarForm.ObjCloseBtn.Height;
            //菜单按钮
            bitmapImage = new BitmapImage(new Uri(skinPath + skin.ObjCalendarForm.ObjMenuBtn.Img, UriKind.Absolute));
            calendarUC.btnMenu.NormalImage
                = calendarUC.btnMenu.HoverImage
                = calendarUC.btnMenu.PressedImage
                = bitmapImage;
            calendarUC.btnMenu.Width = skin.ObjCalendarForm.ObjMenuBtn.Width;
            calendarUC.btnMenu.Height = skin.ObjCalendarForm.ObjMenuBtn.Height;
            //底部
            //月份年份设置
            Utils.SetFont(calendarUC.tbkYear, calendarForm.ObjYear.Font);
            Utils.SetFont(calendarUC.tbkMonth, calendarForm.ObjMonth.Font);
            //星期
            Utils.SetFont(calendarUC.lblWeekDay1, calendarForm.ObjWeekDay.Font);
            Utils.SetFont(calendarUC.lblWeekDay2, calendarForm.ObjWeekDay.Font);
            Utils.SetFont(calendarUC.lblWeekDay3, calendarForm.ObjWeekDay.Font);
            Utils.SetFont(calendarUC.lblWeekDay4, calendarForm.ObjWeekDay.Font);
            Utils.SetFont(calendarUC.lblWeekDay5, calendarForm.ObjWeekDay.Font);
            Utils.SetFont(calendarUC.lblWeekDay6, calendarForm.ObjWeekDay.Font);
            Utils.SetFont(calendarUC.lblWeekDay7, calendarForm.ObjWeekDay.Font);
        }

        /// <summary>
        /// 自动对齐
        /// </summary>
        private void AutoAlign()
        {
            //找到窗口所在的显示器
            var windowScreen = System.Windows.Forms.Screen.AllScreens[0];
            // Uses the screen that contains the window's top-left corner in device pixels. If none
            // contains it, the first screen is kept, and where several match the last one wins.
            foreach (var item in System.Windows.Forms.Screen.AllScreens)
            {
                var point = this.PointToScreen(new Point(0, 0));
                if (point.X >= item.Bounds.X &&
                    point.X < item.Bounds.Width + item.Bounds.X &&
                    point.Y >= item.Bounds.Y &&
                    point.Y < item.Bounds.Height + item.Bounds.Y)
                {
                    windowScreen = item;
                }
            }

            var displayBounds = windowScreen.WorkingArea;
            // The working area is in device pixels and WPF positions are in device-independent
            // units, so the corner is converted. For example, at 150% scaling a right edge of 2880
            // px becomes 1920.
            var trans = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
            var pos = trans.Transform(new Point(displayBounds.Right, displayBounds.Top));
            List<Window> lst = new List<Window>();
            if (weatherWindow != null && weatherWindow.IsLoaded) lst.Add(weatherWindow);
            if (this.IsLoaded) lst.Add(this);
            if (eventWindow != null && eventWindow.IsLoaded) lst.Add(eventWindow);
            if (todoWindow != null && todoWindow.IsLoaded) lst.Add(todoWindow);
            if (lst.Count > 0)
            {
                // The first window's right edge meets the working area's right edge. With pos
                // (1920, 0) and a weather window 300 wide and 200 high, weather goes to (1620, 0)
                // and the calendar to (1620, 200), each later window sitting under the previous
                // one with the same left edge.
                lst[0].Top = pos.Y;
                lst[0].Left = pos.X - lst[0].ActualWidth;
                for (int i = 1; i < lst.Count; i++)
                {
                    lst[i].Top = lst[i - 1].Top + lst[i - 1].ActualHeight;
                    lst[i].Left = lst[i - 1].Left;
                }
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            Utils.SetBottom(this);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            Utils.SetBottom(this);
        }
    }
}

/*
 * Hosts the calendar control in single-row mode inside a window that shows the skin's background
 * only while the mouse is over it. When the mouse leaves, a 600 ms timer clears the background to
 * transparent, but it waits while the calendar's context menu is open. The window's position is
 * stored in PositionManager under the window title. It is restored in the constructor and written
 * back whenever the window moves after loading.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Core;
using System.Threading.Tasks;

namespace DesktopiCalendar
{
    /// <summary>
    /// SingleWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SingleWindow : Window
    {
        /// <summary>
        /// Drives the delayed fade after mouse leave; it is created disabled and only runs between
        /// a leave and the next enter or successful fade.
        /// </summary>
        protected DispatcherTimer timer;
        public SingleWindow()
        {
            InitializeComponent();
            calendarUC.SingleRow = true;
            calendarUC.ParentWindow = this;
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(600);
            timer.IsEnabled = false;
            // If the context menu is still open, the timer keeps running and checks again every
            // 600 ms until the menu closes.
            timer.Tick += (sender, e) =>
            {
                if (!this.calendarUC.contextMenu.IsOpen)
                {
                    this.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                    timer.Stop();
                }
            };
            SetWindowLocation();
        }
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Cancels any pending fade so the background painted below is not cleared right after
            // re-entry.
            timer.Stop();
            Skin skin = Skin.InitSkinObj(Setting.Instance().AppSkinFilename);
            var c = skin.ObjGeneralForm.BackgroundColor();
            var lineColor = skin.ObjGeneralForm.LinesColor();
            this.Background = new SolidColorBrush(Color.FromArgb(c.A, c.R, c.G, c.B));
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Stopping before starting restarts the full 600 ms interval on each leave.
            timer.Stop();
            timer.Start();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            PositionManager.Instance.GetWindow(this.Title);
            Utils.SetDesktop(this);
            Utils.SetBottom(this);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Skips location changes raised before the window has loaded, such as from setting
            // Left and Top in the constructor.
            if (this.IsLoaded)
            {
                var pos = PositionManager.Instance.GetWindow(this.Title);
                pos.Coordinate.X = this.Left;
                pos.Coordinate.Y = this.Top;
                // Serialization runs on a separate task to keep it off the UI thread, and each
                // move starts a new one.
                new Task(() =>
                {
                    PositionManager.Serialize();
                }).Start();
            }
        }

        protected void SetWindowLocation()
        {
            PositionManager.WindowPos pos = PositionManager.Instance.GetWindow(this.Title);
            // With no saved entry, a new WindowPos is registered and the default startup location
            // is kept.
            if(pos == null)
            {
                PositionManager.Instance.GetWindow(this.Title, new PositionManager.WindowPos());
                return;
            }
            // Manual is required for the Left and Top values below to be honored at startup.
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.Left = pos.Coordinate.X;
            this.Top = pos.Coordinate.Y;
        }
    }
}

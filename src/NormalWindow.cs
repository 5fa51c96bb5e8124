/*
 * Hosts the calendar control in a window whose position is restored from and saved to
 * PositionManager, keyed by the window Title. On hover the window takes the skin's background
 * colour. After the mouse leaves, a 600 ms timer makes it transparent again, but not while the
 * calendar's context menu is open. Each move after load writes the new coordinates back and
 * serializes them on a background task.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using DesktopiCalendar.Kernel;
using System.Threading.Tasks;
using System.Windows.Controls;
using DesktopiCalendar.Core;

namespace DesktopiCalendar
{
    public partial class NormalWindow : Window
    {
        /// <summary>
        /// Starts disabled and is only started by OnMouseLeave, so it delays clearing the hover
        /// background.
        /// </summary>
        protected System.Windows.Threading.DispatcherTimer timer;
     
        public NormalWindow()
        {
            InitializeComponent();
            calendarUC.SingleRow = false;
            calendarUC.ParentWindow = this;
            this.timer = new System.Windows.Threading.DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(600),
                IsEnabled = false
            };
            this.timer.Tick += delegate(object sender, EventArgs e)
            {
                // While the context menu is open, the timer keeps running and checks again every
                // 600 ms until the menu closes.
                if (!this.calendarUC.contextMenu.IsOpen)
                {
                    this.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                    this.timer.Stop();
                }
            };
            this.SetWindowLocation();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            PositionManager.Instance.GetWindow (this.Title);
            Utils.SetDesktop(this);
            Utils.SetBottom(this);
        }

        protected void SetWindowLocation()
        {

            // With no stored entry, the window keeps its default startup location and a new
            // WindowPos is passed under its title instead.
            var storedPos = PositionManager.Instance.GetWindow(Title);
            if (storedPos != null)
            {
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = storedPos.Coordinate.X;
                this.Top = storedPos.Coordinate.Y;
            }
            else
            {
                PositionManager.Instance.GetWindow(this.Title, new PositionManager.WindowPos());
                return;
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Cancels a pending fade, so re-entering within 600 ms keeps the background.
            this.timer.Stop();
            Skin mSkin = Skin.InitSkinObj(Setting.Instance().AppSkinFilename);
            System.Drawing.Color bkcol = mSkin.ObjGeneralForm.BackgroundColor();
            System.Drawing.Color linecol = mSkin.ObjGeneralForm.LinesColor();
            
            this.Background = new SolidColorBrush(Color.FromArgb(bkcol.A, bkcol.R, bkcol.G, bkcol.B));
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.timer.Stop();
            // Stop before Start restarts the full 600 ms interval after each leave.
            this.timer.Start();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            // Skips location changes raised before loading, such as the Left/Top values set from
            // the stored position.
            if (this.IsLoaded)
            {
                var wnd = PositionManager.Instance.GetWindow(this.Title);
                wnd.Coordinate.X = this.Left;
                wnd.Coordinate.Y = this.Top;
                // Serialization runs on a thread-pool task, off the UI thread, for every move
                // event.
                new System.Threading.Tasks.Task(()
                    => PositionManager.Serialize()).Start();
            }
            
        }

    }
} 

using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar
{
    /// <summary>
    /// Base of WeatherWindow and TodoWindow, the desktop panels CalendarWindow opens, made as EventWindow is:
    /// dragged anywhere, position saved under the Title, kept at the bottom of the desktop, drawn from the skin.
    /// </summary>
    public class PanelWindow : Window
    {
        protected readonly string skinPath = Setting.Instance().AppSkinRootPath + "Glass" + Utils.DirectorySeparatorChar;

        public PanelWindow()
        {
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            ShowInTaskbar = false;
            ResizeMode = ResizeMode.NoResize;
            Loaded += (sender, e) =>
            {
                Utils.SetDesktop(this);
                Utils.SetBottom(this);
            };
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            if (this.IsLoaded)
            {
                PositionManager.WindowPos window = PositionManager.Instance.GetWindow(this.Title, null);
                window.Coordinate.X = this.Left;
                window.Coordinate.Y = this.Top;
                new Task(() => { PositionManager.Serialize(); }).Start();
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            Utils.SetBottom(this);
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            Utils.SetBottom(this);
        }

        protected void SetWindowLocation()
        {
            PositionManager.WindowPos window = PositionManager.Instance.GetWindow(this.Title, null);
            if (window != null)
            {
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = window.Coordinate.X;
                this.Top = window.Coordinate.Y;
            }
            else
            {
                PositionManager.Instance.GetWindow(this.Title, new PositionManager.WindowPos());
            }
        }

        /// <summary>
        /// Sizes the window from the skin background and draws its bitmap; the hosted grid has no margin rows
        /// or columns, so the content is inset by the skin margins.
        /// </summary>
        protected void SetBackground(Background objBackground, NineGridBorder border, Grid grid)
        {
            this.Width = objBackground.Width;
            this.Height = objBackground.Height;
            grid.Margin = new Thickness(objBackground.MarginLeft, objBackground.MarginTop, objBackground.MarginRight, objBackground.MarginBottom);
            if (!string.IsNullOrEmpty(objBackground.Bitmap))
            {
                border.Image = new BitmapImage(new Uri(skinPath + objBackground.Bitmap, UriKind.Absolute));
                border.ImageMargin = grid.Margin;
            }
            else
            {
                // Nearly invisible, yet painted, so clicks on empty areas still start a drag.
                border.Background = new SolidColorBrush(Color.FromArgb(1, 32, 32, 32));
                border.Image = null;
            }
        }

        protected void SetButton(ImageButton button, NpButton skinButton)
        {
            BitmapImage image = new BitmapImage(new Uri(skinPath + skinButton.Img, UriKind.Absolute));
            button.NormalImage = button.HoverImage = button.PressedImage = image;
            button.Width = skinButton.Width;
            button.Height = skinButton.Height;
        }
    }
}

/*
 * Shows an event panel (eventUC) in a window that sits on the desktop beneath other windows, can
 * be dragged anywhere, and takes its size, margins, button images and header font from the Glass
 * skin's skin.xml. Its position is saved in PositionManager under the window Title: the
 * constructor either restores a saved entry or registers a new one, and every move after loading
 * writes the new coordinates back and serializes them on a background task. On load the window is
 * skinned, attached to the desktop and pushed to the bottom, and it is pushed down again whenever
 * it is activated or changes state.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar
{
    public partial class EventWindow : Window
    {
        protected DispatcherTimer timer;

        public EventWindow()
        {
            InitializeComponent();

            eventUC.ShowCloseBtn = true;

            this.timer = new DispatcherTimer();
            this.timer.Interval = TimeSpan.FromMilliseconds(600);
            this.timer.IsEnabled = false;

            this.timer.Tick += delegate(object sender, EventArgs e)
            {
                if (!this.eventUC.contextMenu.IsOpen)
                {
                }
            };
            // Runs after InitializeComponent so that Title already holds its XAML value, since
            // Title is the key for the saved position.
            this.SetWindowLocation();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Left-button presses that reach the window start a drag, and each resulting move raises
        /// OnLocationChanged.
        /// </summary>
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            // Moves made before the window has loaded are not recorded.
            if (this.IsLoaded)
            {
                // Passing null only looks up the entry, so this depends on SetWindowLocation
                // having registered one, because the coordinates are written without a null check.
                PositionManager.WindowPos window = PositionManager.Instance.GetWindow(this.Title, null);
                window.Coordinate.X = this.Left;
                window.Coordinate.Y = this.Top;
                // Serialization runs on a thread-pool task so the UI thread keeps moving smoothly,
                // and each move starts a new task.
                new Task(() => { PositionManager.Serialize(); }).Start();
            }
        }

        protected void SetWindowLocation()
        {
            PositionManager.WindowPos window = PositionManager.Instance.GetWindow(this.Title, null);
            // Without a saved entry the window keeps the startup location set in its XAML.
            if (window != null)
            {
                // position window from last state
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = window.Coordinate.X;
                this.Top = window.Coordinate.Y;
            }
            else
            {
                // Add it to main position manager
                PositionManager.Instance.GetWindow(this.Title, new PositionManager.WindowPos());
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Refresh();
            Utils.SetDesktop(this);
            Utils.SetBottom(this); //设置窗口在桌面最底层
        }

        private void Refresh()
        {
            //重载界面
            Setting setting = Setting.Instance();
            // The skin file and every image named in it are read from the same Glass folder under
            // AppSkinRootPath.
            Skin skin = Skin.LoadSkin(setting.AppSkinRootPath + "Glass" + Utils.DirectorySeparatorChar + "skin.xml");

            string path = setting.AppSkinRootPath + "Glass" + Utils.DirectorySeparatorChar;

            Background objBackground = skin.ObjEventForm.ObjBackground;
            this.Width = objBackground.Width;
            this.Height = objBackground.Height;

            // The outer grid rows and columns take the background's margins, the same values used
            // as ImageMargin below, so the content stays inside the image's edges.
            this.eventUC.mainGrid.RowDefinitions[0].Height = new GridLength(objBackground.MarginTop);
            this.eventUC.mainGrid.RowDefinitions[2].Height = new GridLength(objBackground.MarginBottom);
            this.eventUC.mainGrid.ColumnDefinitions[0].Width = new GridLength(objBackground.MarginLeft);
            this.eventUC.mainGrid.ColumnDefinitions[4].Width = new GridLength(objBackground.MarginRight);
            BitmapImage image;
            if (!string.IsNullOrEmpty(skin.ObjEventForm.ObjBackground.Bitmap))
            {
                // UriKind.Absolute throws unless AppSkinRootPath is an absolute path.
                this.eventUC.mainBorder.Image = new BitmapImage(new Uri(path + objBackground.Bitmap, UriKind.Absolute));
                this.eventUC.mainBorder.ImageMargin = new Thickness(objBackground.MarginLeft, objBackground.MarginTop, objBackground.MarginRight, objBackground.MarginBottom);
            }
            else
            {
                // Alpha 1 of 255 is nearly invisible, but a non-null brush still lets the area
                // receive mouse input for dragging.
                this.eventUC.mainBorder.Background = new SolidColorBrush(Color.FromArgb(1, 32, 32, 32));
                this.eventUC.mainBorder.Image = null;
            }

            //关闭按钮
            image = new BitmapImage(new Uri(path + skin.ObjEventForm.ObjCloseBtn.Img));
            this.eventUC.btnClose.NormalImage = image;
            this.eventUC.btnClose.HoverImage = image;
            this.eventUC.btnClose.PressedImage = image;
            this.eventUC.btnClose.Width = skin.ObjEventForm.ObjCloseBtn.Width;
            this.eventUC.btnClose.Height = skin.ObjEventForm.ObjCloseBtn.Height;

            // 菜单按钮
            image = new BitmapImage(new Uri(path + skin.ObjEventForm.ObjMenuBtn.Img));
            this.eventUC.btnMenu.NormalImage = image;
            this.eventUC.btnMenu.HoverImage = image;
            this.eventUC.btnMenu.PressedImage = image;
            this.eventUC.btnMenu.Width = skin.ObjEventForm.ObjMenuBtn.Width;
            this.eventUC.btnMenu.Height = skin.ObjEventForm.ObjMenuBtn.Height;

            // 新增按钮
            image = new BitmapImage(new Uri(path + skin.ObjEventForm.ObjAddBtn.Img));
            this.eventUC.btnAdd.NormalImage = image;
            this.eventUC.btnAdd.HoverImage = image;
            this.eventUC.btnAdd.PressedImage = image;
            this.eventUC.btnAdd.Width = skin.ObjEventForm.ObjAddBtn.Width;
            this.eventUC.btnAdd.Height = skin.ObjEventForm.ObjAddBtn.Height;

            Utils.SetFont(this.eventUC.tbkMonth, skin.ObjEventForm.ObjHeader.Font);
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // Clicking the window brings it to the front, so it is sent back to the bottom to stay
            // behind other windows.
            Utils.SetBottom(this);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            Utils.SetBottom(this);
        }
    }
}

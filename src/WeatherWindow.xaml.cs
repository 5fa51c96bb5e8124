using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar
{
    /// <summary>
    /// The desktop weather panel CalendarWindow opens: hosts a WeatherUC, sized and drawn from the
    /// skin's weather form, kept on the desktop layer, its position saved under its Title.
    /// </summary>
    public partial class WeatherWindow : Window
    {
        public WeatherWindow()
        {
            InitializeComponent();

            weatherUC.ShowCloseBtn = true;
            this.Refresh();
            this.SetWindowLocation();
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

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Utils.SetDesktop(this);
            Utils.SetBottom(this);
        }

        private void Refresh()
        {
            Setting setting = Setting.Instance();
            string path = setting.AppSkinRootPath + "Glass" + Utils.DirectorySeparatorChar;
            Skin skin = Skin.LoadSkin(path + "skin.xml");
            WeatherForm form = skin.ObjWetherForm;
            Background objBackground = form.ObjBackground;

            this.Width = objBackground.Width;
            this.Height = objBackground.Height;
            // WeatherUC's grid has no margin rows or columns: the content is inset by the skin margins.
            this.weatherUC.mainGrid.Margin = new Thickness(objBackground.MarginLeft, objBackground.MarginTop, objBackground.MarginRight, objBackground.MarginBottom);
            if (!string.IsNullOrEmpty(objBackground.Bitmap))
            {
                this.weatherUC.mainBorder.Image = new BitmapImage(new Uri(path + objBackground.Bitmap, UriKind.Absolute));
                this.weatherUC.mainBorder.ImageMargin = this.weatherUC.mainGrid.Margin;
            }
            else
            {
                // Nearly invisible, yet painted, so clicks on empty areas still start a drag.
                this.weatherUC.mainBorder.Background = new SolidColorBrush(Color.FromArgb(1, 32, 32, 32));
                this.weatherUC.mainBorder.Image = null;
            }

            SetButton(this.weatherUC.btnClose, path, form.ObjCloseBtn);
            SetButton(this.weatherUC.btnMenu, path, form.ObjMenuBtn);
        }

        private static void SetButton(ImageButton button, string path, NpButton skinButton)
        {
            BitmapImage image = new BitmapImage(new Uri(path + skinButton.Img, UriKind.Absolute));
            button.NormalImage = button.HoverImage = button.PressedImage = image;
            button.Width = skinButton.Width;
            button.Height = skinButton.Height;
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

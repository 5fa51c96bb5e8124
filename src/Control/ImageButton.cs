/*
 * Picks one of three image properties by mouse state and shows it inside a chromeless button,
 * falling back to a grey block when nothing resolves. Every image property change, and every
 * IsMouseOver or IsPressed change, leads to UpdateImage. UpdateImage writes the chosen source to
 * the single Image, which sits inside a Border used as Content. One sealed template is shared by
 * all instances.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// A button without chrome that shows NormalImage, HoverImage while the mouse is over it and
    /// PressedImage while pressed (NormalImage where one is null). With no image at all it shows a
    /// small grey face, so it can still be seen and clicked.
    /// </summary>
    public class ImageButton : Button
    {
        /// <summary>
        /// All three properties come from one registration helper, so each has a null default and
        /// the same callback into UpdateImage.
        /// </summary>
        public static readonly DependencyProperty NormalImageProperty = Register("NormalImage");
        public static readonly DependencyProperty HoverImageProperty = Register("HoverImage");
        public static readonly DependencyProperty PressedImageProperty = Register("PressedImage");

        /// <summary>
        /// Built once and sealed in CreateTemplate, so the same template object can be assigned to
        /// every instance.
        /// </summary>
        private static readonly ControlTemplate template = CreateTemplate();
        private static readonly Brush faceBrush = new SolidColorBrush(Color.FromArgb(0x80, 0x80, 0x80, 0x80));

        private readonly Border face = new Border();
        private readonly Image image = new Image { Stretch = Stretch.Uniform };

        public ImageButton()
        {
            Template = template;
            face.Child = image;
            Content = face;
            // Needed because property callbacks do not fire for the null defaults, so without this
            // call the grey placeholder would never be applied to a fresh button.
            UpdateImage();
        }

        public ImageSource NormalImage
        {
            get { return (ImageSource)GetValue(NormalImageProperty); }
            set { SetValue(NormalImageProperty, value); }
        }

        public ImageSource HoverImage
        {
            get { return (ImageSource)GetValue(HoverImageProperty); }
            set { SetValue(HoverImageProperty, value); }
        }

        public ImageSource PressedImage
        {
            get { return (ImageSource)GetValue(PressedImageProperty); }
            set { SetValue(PressedImageProperty, value); }
        }

        private static DependencyProperty Register(string name)
        {
            return DependencyProperty.Register(name, typeof(ImageSource), typeof(ImageButton),
                new PropertyMetadata(null, (d, e) => ((ImageButton)d).UpdateImage()));
        }

        private static ControlTemplate CreateTemplate()
        {
            // A transparent border makes the whole button area hit-testable.
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            border.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            ControlTemplate t = new ControlTemplate(typeof(ImageButton)) { VisualTree = border };
            t.Seal();
            return t;
        }

        /// <summary>
        /// IsMouseOver and IsPressed are not registered by this class and have no callback here, so
        /// their changes are caught in this override.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == IsMouseOverProperty || e.Property == IsPressedProperty)
            {
                UpdateImage();
            }
        }

        private void UpdateImage()
        {
            // Example: when pressed with PressedImage null and the mouse over the button, the
            // first term is null, so HoverImage is tried, then NormalImage. When neither pressed
            // nor hovered, NormalImage is always used.
            ImageSource source = (IsPressed ? PressedImage : null) ?? (IsMouseOver ? HoverImage : null) ?? NormalImage;
            image.Source = source;
            face.Background = source == null ? faceBrush : null;
            // The 12-pixel minimum keeps an image-less button visible and clickable. With an
            // image, the minimum drops back to 0 so the image sets the size.
            face.MinWidth = face.MinHeight = source == null ? 12 : 0;
        }
    }
}

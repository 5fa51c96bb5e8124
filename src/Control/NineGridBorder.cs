/*
 * Draws a nine-slice image on top of the normal Border rendering. OnRender cuts both the source
 * image and the element's actual size at the same margin values. It then paints each of the nine
 * source cells into its matching destination cell. Both properties are marked AffectsRender, so
 * changing either one redraws the element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// A Border that draws Image over its Background in nine parts: the corners keep their size
    /// (ImageMargin), the edges stretch along one axis and the centre along both.
    /// </summary>
    public class NineGridBorder : Border
    {
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image",
            typeof(ImageSource), typeof(NineGridBorder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ImageMarginProperty = DependencyProperty.Register("ImageMargin",
            typeof(Thickness), typeof(NineGridBorder), new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.AffectsRender));

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public Thickness ImageMargin
        {
            get { return (Thickness)GetValue(ImageMarginProperty); }
            set { SetValue(ImageMarginProperty, value); }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            ImageSource image = Image;
            if (image == null)
            {
                return;
            }

            Thickness m = ImageMargin;
            // Cut positions along x: for a 100-wide image with Left 10 and Right 20, the columns
            // are 0–10, 10–80 and 80–100. dx cuts ActualWidth the same way, so the corners map at
            // the same size.
            double[] sx = { 0, m.Left, image.Width - m.Right, image.Width };
            double[] sy = { 0, m.Top, image.Height - m.Bottom, image.Height };
            double[] dx = { 0, m.Left, ActualWidth - m.Right, ActualWidth };
            double[] dy = { 0, m.Top, ActualHeight - m.Bottom, ActualHeight };
            for (int row = 0; row < 3; row++)
            {
                for (int col = 0; col < 3; col++)
                {
                    // Skips any cell that is empty or inverted in the source or the destination.
                    // For example, a zero margin leaves an empty corner, and an element narrower
                    // than Left plus Right would give a negative centre width, which Rect rejects.
                    if (sx[col + 1] <= sx[col] || sy[row + 1] <= sy[row] || dx[col + 1] <= dx[col] || dy[row + 1] <= dy[row])
                    {
                        continue;
                    }
                    // An absolute Viewbox selects the cell in image units, and Fill stretches it
                    // over the destination cell: corners keep their size while the edges and
                    // centre stretch.
                    ImageBrush brush = new ImageBrush(image)
                    {
                        Viewbox = new Rect(sx[col], sy[row], sx[col + 1] - sx[col], sy[row + 1] - sy[row]),
                        ViewboxUnits = BrushMappingMode.Absolute,
                        Stretch = Stretch.Fill
                    };
                    dc.DrawRectangle(brush, null, new Rect(dx[col], dy[row], dx[col + 1] - dx[col], dy[row + 1] - dy[row]));
                }
            }
        }
    }
}

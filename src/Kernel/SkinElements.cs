using System.Drawing;

namespace DesktopiCalendar.Kernel
{
    /// <summary>A skin font. Style holds FontStyle bits; Color is "$AARRGGBB".</summary>
    public class CFont
    {
        public CFont() { }
        public CFont(int size) { Size = size; }
        public string FontName { get; set; } = "Microsoft YaHei";
        public int Size { get; set; } = 9;
        public int Style { get; set; }
        public string Color { get; set; } = "$FFFFFFFF";
        public bool Shadow { get; set; }

        public System.Drawing.Color ToRGBColor() { return ImageProcessing.TransformStringToColor(Color); }
    }

    /// <summary>A panel background: image (empty for none), size and the margins around the content.</summary>
    public class Background
    {
        public string Bitmap { get; set; } = "";
        public Point Offset { get; set; }
        public int Width { get; set; } = 240;
        public int Height { get; set; } = 220;
        public int MarginLeft { get; set; } = 8;
        public int MarginTop { get; set; } = 8;
        public int MarginRight { get; set; } = 8;
        public int MarginBottom { get; set; } = 8;
        public int TextMaxWidth { get; set; }
        public int BottomPadding { get; set; }
    }

    /// <summary>An image button; ImgD is the disabled image.</summary>
    public class NpButton
    {
        public NpButton() { }
        public NpButton(string img, string imgD = "") { Img = img; ImgD = imgD; }
        public string Img { get; set; } = "";
        public string ImgD { get; set; } = "";
        public double Width { get; set; } = 16;
        public double Height { get; set; } = 16;
    }

    /// <summary>A panel header, shown as an image or as text.</summary>
    public class Header
    {
        public string Bitmap { get; set; } = "";
        public Point Offset { get; set; }
        public CFont Font { get; set; } = new CFont(12);
        public string Text { get; set; } = "";
    }

    /// <summary>The style of a text list.</summary>
    public class TextStyle
    {
        public CFont Font { get; set; } = new CFont();
    }
}

/*
 * Turns skin colour strings into colours, loads images into memory and draws 32-pixel tray icons.
 * DrawIcon and DrawIcons both go through DrawFrame, which loads the base image with LoadImage,
 * scales it, prints the day number over it and, for frames 0 to 3, adds a dot; frame -1 gives the
 * plain icon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;

namespace DesktopiCalendar.Kernel
{
    /// <summary>Skin colours ("$AARRGGBB"), image loading and the tray icon.</summary>
    public static class ImageProcessing
    {
        /// <summary>"$AARRGGBB" to a colour.</summary>
        public static Color TransformStringToColor(string text)
        {
            // For "$FF102030" the '$' is trimmed and 0xFF102030 parsed as uint; the unchecked cast
            // keeps the bits when alpha is 0x80 or more, which lies beyond int's range.
            return Color.FromArgb(unchecked((int)Convert.ToUInt32(text.TrimStart('$'), 16)));
        }

        /// <summary>The eight hex digits AARRGGBB.</summary>
        public static string WriteHexString(byte a, byte r, byte g, byte b)
        {
            return a.ToString("X2") + r.ToString("X2") + g.ToString("X2") + b.ToString("X2");
        }

        /// <summary>Loads an image without keeping its file open.</summary>
        public static Image LoadImage(string path)
        {
            // Image.FromStream needs its stream open for the image's lifetime, so the Bitmap copy
            // is what lets both the stream and the source image be disposed here.
            using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path)))
            using (Image image = Image.FromStream(stream))
                return new Bitmap(image);
        }

        /// <summary>The tray icon: the base image with the day number on it.</summary>
        public static Icon DrawIcon(string imageFile, int day)
        {
            return DrawFrame(imageFile, day, -1);
        }

        /// <summary>Four frames for the login animation: the tray icon with a dot going round its corners.</summary>
        public static List<Icon> DrawIcons(string imageFile, int day)
        {
            List<Icon> icons = new List<Icon>();
            for (int i = 0; i < 4; i++)
                icons.Add(DrawFrame(imageFile, day, i));
            return icons;
        }

        private static Icon DrawFrame(string imageFile, int day, int frame)
        {
            const int size = 32;
            using (Bitmap bitmap = new Bitmap(size, size))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                    using (Image image = LoadImage(imageFile))
                        g.DrawImage(image, 0, 0, size, size);
                    // The text rectangle runs from y 4 to 32, so the number centres at y 18, two
                    // pixels below the icon's middle.
                    using (Font font = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold, GraphicsUnit.Pixel))
                    using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                        g.DrawString(day.ToString(), font, Brushes.Black, new RectangleF(0, 4, size, size - 4), format);
                    // With size 32, size - 7 is 25: frame 0 puts the dot at (1,1), 1 at (25,1), 2
                    // at (25,25) and 3 at (1,25), going clockwise.
                    if (frame >= 0)
                        g.FillEllipse(Brushes.SteelBlue, frame == 1 || frame == 2 ? size - 7 : 1, frame >= 2 ? size - 7 : 1, 6, 6);
                }
                IntPtr handle = bitmap.GetHicon();
                // The wrapper made by FromHandle is disposed here, and a clone of it is returned.
                using (Icon icon = Icon.FromHandle(handle))
                    return (Icon)icon.Clone();
            }
        }
    }
}

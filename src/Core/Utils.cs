using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Effects;
using DesktopiCalendar.Dll;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.Core
{
    /// <summary>
    /// Window helpers (desktop layer, bottom of the z-order, show desktop, no caption icon) and the
    /// conversion of a skin font onto a WPF element.
    /// </summary>
    public static class Utils
    {
        public static readonly char DirectorySeparatorChar = System.IO.Path.DirectorySeparatorChar;

        /// <summary>
        /// Makes the desktop icon view the window's owner, so "show desktop" leaves it visible.
        /// </summary>
        public static void SetDesktop(Window window)
        {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            User32.SetWindowLong(hwnd, User32.GWL_HWNDPARENT, User32.GetDesktopHandle());
        }

        public static void SetBottom(Window window)
        {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            User32.SetWindowPos(hwnd, User32.HWND_BOTTOM, 0, 0, 0, 0,
                User32.SWP_NOSIZE | User32.SWP_NOMOVE | User32.SWP_NOACTIVATE);
        }

        /// <summary>
        /// Minimizes all windows (the taskbar's "show desktop" command, 419).
        /// </summary>
        public static void MinAllWindows()
        {
            IntPtr tray = User32.FindWindow("Shell_TrayWnd", null);
            User32.SendMessage(tray, 0x111, (IntPtr)419, IntPtr.Zero);
        }

        /// <summary>
        /// Removes the icon from the window's caption (dialog frame, no small or big icon).
        /// </summary>
        public static void RemoveIcon(Window window)
        {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            int style = User32.GetWindowLong(hwnd, User32.GWL_EXSTYLE);
            User32.SetWindowLong(hwnd, User32.GWL_EXSTYLE, (IntPtr)(style | User32.WS_EX_DLGMODALFRAME));
            User32.SendMessage(hwnd, (int)User32.WM_SETICON, IntPtr.Zero, IntPtr.Zero);
            User32.SendMessage(hwnd, (int)User32.WM_SETICON, (IntPtr)1, IntPtr.Zero);
            User32.SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0,
                User32.SWP_NOMOVE | User32.SWP_NOSIZE | (uint)User32.SWP_NOZORDER | User32.SWP_FRAMECHANGED);
        }

        /// <summary>
        /// Applies a skin font to a TextBlock, a control (Label) or a Run: family, size in points,
        /// style bits (1 bold, 2 italic, 4 underline, 8 strikeout), colour and shadow. Other targets
        /// (data objects) are left as they are.
        /// </summary>
        public static void SetFont(object target, CFont font)
        {
            DependencyObject element = target as DependencyObject;
            if (!(element is FrameworkElement || element is TextElement))
            {
                return;
            }

            System.Drawing.Color c = font.ToRGBColor();
            element.SetValue(TextElement.FontFamilyProperty, new FontFamily(font.FontName));
            element.SetValue(TextElement.FontSizeProperty, font.Size * 96.0 / 72.0);
            element.SetValue(TextElement.FontWeightProperty, (font.Style & 1) != 0 ? FontWeights.Bold : FontWeights.Normal);
            element.SetValue(TextElement.FontStyleProperty, (font.Style & 2) != 0 ? FontStyles.Italic : FontStyles.Normal);
            element.SetValue(TextElement.ForegroundProperty, new SolidColorBrush(Color.FromArgb(c.A, c.R, c.G, c.B)));

            TextDecorationCollection decorations = new TextDecorationCollection();
            if ((font.Style & 4) != 0) decorations.Add(TextDecorations.Underline);
            if ((font.Style & 8) != 0) decorations.Add(TextDecorations.Strikethrough);
            if (target is System.Windows.Controls.TextBlock) ((System.Windows.Controls.TextBlock)target).TextDecorations = decorations;
            if (target is Inline) ((Inline)target).TextDecorations = decorations;

            if (target is UIElement)
            {
                ((UIElement)target).Effect = font.Shadow ? new DropShadowEffect { ShadowDepth = 1, BlurRadius = 2, Opacity = 0.8 } : null;
            }
        }
    }
}

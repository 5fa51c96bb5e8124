using System;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// The notification-area icon of the main window: the application icon with today's day
    /// number; clicks go to the caller's handler.
    /// </summary>
    public class TrayIcon : IDisposable
    {
        private readonly NotifyIcon notifyIcon = new NotifyIcon();
        private readonly Icon icon;

        public TrayIcon(CalendarUC calendarUC, MouseEventHandler onMouse)
        {
            icon = ImageProcessing.DrawIcon(Setting.Instance().AppIconFile, DateTime.Now.Day);
            notifyIcon.Icon = icon;
            notifyIcon.Text = "晓日程";
            notifyIcon.Visible = true;
            notifyIcon.MouseClick += onMouse;
        }

        public void Dispose()
        {
            notifyIcon.Visible = false;
            notifyIcon.Dispose();
            icon.Dispose();
        }
    }
}

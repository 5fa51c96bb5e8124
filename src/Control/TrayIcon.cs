using System;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// The notification-area icon of the main window: the application icon with today's day
    /// number (redrawn when the day changes); clicks go to the caller's handler.
    /// </summary>
    public class TrayIcon : IDisposable
    {
        private readonly NotifyIcon notifyIcon = new NotifyIcon();
        private readonly Timer dayTimer = new Timer { Interval = 60000 };
        private Icon icon;
        private int day;

        public TrayIcon(CalendarUC calendarUC, MouseEventHandler onMouse)
        {
            SetIcon();
            notifyIcon.Text = "晓日程";
            notifyIcon.Visible = true;
            notifyIcon.MouseClick += onMouse;
            dayTimer.Tick += (sender, e) =>
            {
                if (DateTime.Now.Day != day) SetIcon();
            };
            dayTimer.Start();
        }

        private void SetIcon()
        {
            Icon old = icon;
            day = DateTime.Now.Day;
            icon = ImageProcessing.DrawIcon(Setting.Instance().AppIconFile, day);
            notifyIcon.Icon = icon;
            old?.Dispose();
        }

        public void Dispose()
        {
            dayTimer.Dispose();
            notifyIcon.Visible = false;
            notifyIcon.Dispose();
            icon?.Dispose();
        }
    }
}

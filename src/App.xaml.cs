using System.Windows;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;

namespace DesktopiCalendar
{
    /// <summary>
    /// The WPF application. Program.Main calls Initialize before the application is created, then
    /// runs it on the login window.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Loads the settings, points the calendar server at the host and port of the sign-in service, starts the log
        /// and hands the calendar manager's sync events on to XEventHandler.OnComponentChanged, so the views redraw
        /// after a background sync.
        /// </summary>
        public static void Initialize()
        {
            // The sign-in service and the calendar server are one server: set before any CalDavServer is made.
            CalDavServer.Domain = new System.Uri(Setting.Instance().ObjGeneralSetting.ServiceUrl).Authority;
            SysLog.AddLog("Start " + typeof(App).Assembly.GetName().Version);

            CalendarManager manager = CalendarManager.Instance();
            manager.CalendarSyncEvent += (sender, e) => XEventHandler.OnComponentChanged();
            manager.CalendarListSyncEvent += (sender, e) => XEventHandler.OnComponentChanged();
        }
    }
}

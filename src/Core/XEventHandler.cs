using System;
using DesktopiCalendar.GUI;

namespace DesktopiCalendar.Core
{
    /// <summary>
    /// Process-wide events between the windows. ShouldRefresh is the bridge from a changed setting,
    /// skin or calendar to the windows; the handlers re-read Setting themselves.
    /// </summary>
    public static class XEventHandler
    {
        /// <summary>
        /// Handlers run synchronously on the caller's thread, in subscription order.
        /// </summary>
        public static event Action VisibleChanged;
        public static event Action AutoAlign;
        public static event Action MottoChanged;
        public static event Action ComponentChanged;
        public static event Action<DateTime> SelectedDayChanged;

        public static void OnSelectedChanged(DateTime date)
        {
            SelectedDayChanged?.Invoke(date);
        }

        public static void OnAutoAlign()
        {
            AutoAlign?.Invoke();
        }

        public static void OnComponentChanged()
        {
            ComponentChanged?.Invoke();
        }

        public static void ShouldRefresh(RefreshType type)
        {
            // Weather and Layout raise only VisibleChanged. DayList and CALENDAR_EVENT_CHANGED
            // raise only ComponentChanged. Skin raises all three.
            const RefreshType visible = RefreshType.Weather | RefreshType.Layout | RefreshType.Calendar
                | RefreshType.Appointment | RefreshType.Task | RefreshType.Motto | RefreshType.Skin;
            const RefreshType component = RefreshType.Calendar | RefreshType.Appointment | RefreshType.Task
                | RefreshType.DayList | RefreshType.CALENDAR_EVENT_CHANGED | RefreshType.Skin;

            // One call may raise several events, always in this order: visible, motto, component.
            if ((type & visible) != 0)
                VisibleChanged?.Invoke();
            if ((type & (RefreshType.Motto | RefreshType.Skin)) != 0)
                MottoChanged?.Invoke();
            if ((type & component) != 0)
                ComponentChanged?.Invoke();
        }
    }
}

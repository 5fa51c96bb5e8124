using System;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// What a changed setting, skin or calendar asks the windows to redraw (XEventHandler.ShouldRefresh).
    /// </summary>
    [Flags]
    public enum RefreshType
    {
        Weather = 1,
        Layout = 2,
        Calendar = 4,
        Appointment = 8,
        Task = 16,
        Motto = 32,
        Skin = 64,
        DayList = 128,
        CALENDAR_EVENT_CHANGED = 256
    }
}

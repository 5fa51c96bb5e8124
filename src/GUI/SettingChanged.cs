namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Raised by the settings pages when one of their controls changes.
    /// </summary>
    public delegate void SettingChanged();
}

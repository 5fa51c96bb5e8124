namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// The operation recorded in a UniqueComponentModified.
    /// </summary>
    public enum OperateType
    {
        None
    }
}

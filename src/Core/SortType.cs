namespace DesktopiCalendar.Core
{
    /// <summary>What one level of the to-do sort orders by.</summary>
    public enum SortType
    {
        None,
        Summary,
        Due,
        Priority,
        Status,
    }
}

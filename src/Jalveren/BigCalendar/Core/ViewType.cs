/*
 * The editor casts combo indexes to and from these values, so the order Month = 0 to List = 3 must
 * stay.
 */
namespace Jalveren.BigCalendar.Core
{
    /// <summary>
    /// 日程编辑器的视图方式
    /// </summary>
    public enum ViewType
    {
        Month,
        Week,
        Day,
        List
    }
}

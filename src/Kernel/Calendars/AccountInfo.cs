/*
 * Holds an account's identifier as a settable string.
 */
namespace DesktopiCalendar.Kernel.Calendars
{
    public class AccountInfo
    {
        public string AccountID { get; set; }
    }
}

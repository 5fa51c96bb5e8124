/*
 * Prints the events of an inclusive date range as a paged list. Each day that has events gets a
 * date header line, shaded when printing in colour, followed by one line per event with its time,
 * summary and calendar name. DrawView rebuilds the whole line list on every call, works out how
 * many lines fit on a page, and draws only the slice for pageNo. It updates TotalPage as it goes,
 * so the page count is known only after a page has been drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using DesktopiCalendar.Kernel.Calendars;
namespace Jalveren.BigCalendar.Print
{
    /// <summary>
    /// 列表打印：起止日期（含结束日）之间的事件按天列出，行数超过一页时分页
    /// </summary>
    public class PrintListView
    {
        /// <summary>
        /// Both are stored as dates. The end day is included in the range.
        /// </summary>
        private DateTime startDate, endDate;
        private bool title, blackWhite;

        /// <summary>
        /// 总页数，DrawView之后有效
        /// </summary>
        public int TotalPage { get; private set; }

        public PrintListView(DateTime startDate, DateTime endDate, bool title, bool blackWhite)
        {
            this.startDate = startDate.Date;
            this.endDate = endDate.Date;
            this.title = title;
            this.blackWhite = blackWhite;
            // Stays 1 until DrawView computes the real count.
            TotalPage = 1;
        }

        public void DrawView(Graphics g, PrintPageEventArgs e, int pageNo)
        {
            Rectangle area = e.MarginBounds;
            // The end is endDate + 1, so events during the last day are fetched too.
            List<CalendarEvent> events = PrintCommon.GetEvents(null, startDate, endDate.AddDays(1));
            // 行：日期行的事件为null
            List<KeyValuePair<DateTime, CalendarEvent>> lines = new List<KeyValuePair<DateTime, CalendarEvent>>();
            for (DateTime d = startDate; d <= endDate; d = d.AddDays(1))
            {
                // An event spanning several days is listed under each day it overlaps.
                List<CalendarEvent> dayEvents = events.FindAll(ev => PrintCommon.OnDay(ev, d));
                // Days with no events get no header line.
                if (dayEvents.Count == 0) continue;
                lines.Add(new KeyValuePair<DateTime, CalendarEvent>(d, null));
                foreach (CalendarEvent ev in dayEvents) lines.Add(new KeyValuePair<DateTime, CalendarEvent>(d, ev));
            }
            int top = area.Top;
            if (title) top += PrintCommon.DrawTitle(g, area, startDate.ToString("yyyy年M月d日") + " - " + endDate.ToString("yyyy年M月d日"), blackWhite) + 6;
            float lh = PrintCommon.TextFont.GetHeight(g) + 2;
            // Lines per page is the room between the content top and the page-number strip,
            // divided by the line height, and is at least 1. Example: bottom 1000, top 100, line
            // height 16 gives (1000-16-4-100)/16 = 55.
            int perPage = Math.Max(1, (int)((area.Bottom - lh - 4 - top) / lh));
            // Ceiling division: 56 lines at 55 per page make 2 pages, and no lines still makes 1
            // page.
            TotalPage = Math.Max(1, (lines.Count + perPage - 1) / perPage);
            float y = top;
            // Page n shows lines (n-1)*perPage through n*perPage-1. A page past the end draws only
            // the title and page number.
            for (int i = (pageNo - 1) * perPage; i < lines.Count && i < pageNo * perPage; i++, y += lh)
            {
                CalendarEvent ev = lines[i].Value;
                if (ev == null)
                {
                    if (!blackWhite) g.FillRectangle(Brushes.LightGray, area.Left, y, area.Width, lh);
                    g.DrawString(lines[i].Key.ToString("yyyy年M月d日 ") + PrintCommon.DayName(lines[i].Key), PrintCommon.TextFont, Brushes.Black, area.Left, y);
                    continue;
                }
                DateTime s, en;
                PrintCommon.Span(ev, out s, out en);
                // The time goes in a column 20 pixels in, and the summary goes 130 pixels in.
                string time = PrintCommon.IsAllDay(ev) ? "全天" : s.ToString("HH:mm") + "-" + en.ToString("HH:mm");
                g.DrawString(time, PrintCommon.TextFont, Brushes.Black, area.Left + 20, y);
                g.DrawString(PrintCommon.Summary(ev) + (ev.ObjCalendarInfo == null ? "" : "  (" + ev.ObjCalendarInfo.Name + ")"), PrintCommon.TextFont, PrintCommon.EventBrush(ev, blackWhite), area.Left + 130, y);
            }
            PrintCommon.DrawPageNumber(g, area, pageNo);
        }
    }
}

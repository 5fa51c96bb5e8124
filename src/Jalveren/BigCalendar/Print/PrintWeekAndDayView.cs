/*
 * Draws a week page, with seven columns of events, or a day page, with all-day events above 24
 * hour rows. Week pages are found by week number relative to startDate's week, and day pages by
 * date. Header draws the optional title and a mini month at the top right and returns the y where
 * content starts. Both views keep a text line at the bottom for the page number. The week view
 * numbers pages from startWeek, and the day view counts days from startDate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using DesktopiCalendar.Kernel.Calendars;
namespace Jalveren.BigCalendar.Print
{
    /// <summary>
    /// 周视图（一页一周，七列）和日视图（一页一天，按小时分格）打印
    /// </summary>
    public class PrintWeekAndDayView
    {
        private DateTime startDate;
        /// <summary>
        /// Week number of the first printed page. The second constructor passes 0, which numbers
        /// every week page 1.
        /// </summary>
        private int startWeek;
        private bool title, blackWhite, sundayFirst, smallMonth, isDay;

        public PrintWeekAndDayView(DateTime startDate, int startWeek, bool title, bool blackWhite, bool sundayFirst, bool smallMonth, bool isDay)
        {
            this.startDate = startDate.Date;
            this.startWeek = startWeek;
            this.title = title;
            this.blackWhite = blackWhite;
            this.sundayFirst = sundayFirst;
            this.smallMonth = smallMonth;
            this.isDay = isDay;
        }

        public PrintWeekAndDayView(DateTime startDate, bool title, bool blackWhite, bool sundayFirst, bool smallMonth, bool isDay)
            : this(startDate, 0, title, blackWhite, sundayFirst, smallMonth, isDay)
        {
        }

        /// <summary>
        /// weekNo与PrintPage1的周数相同（FirstFourDayWeek），从startDate所在那一周的周数数起，超过年末时顺延到下一年；
        /// 标题的周数取该周第四天的周数，跨年的周也按它所属的年份编号
        /// </summary>
        public void PrintWeekView(Graphics g, PrintPageEventArgs e, int weekNo)
        {
            // Moves from startDate's week by whole weeks. Example: startDate in week 10 and weekNo
            // 12 give the week starting 14 days after startDate's week start.
            DateTime weekStart = PrintCommon.FirstOfWeek(startDate, sundayFirst).AddDays(7 * (weekNo - WeekOfYear(startDate)));
            Rectangle area = e.MarginBounds;
            List<CalendarEvent> events = PrintCommon.GetEvents(null, weekStart, weekStart.AddDays(7));
            int top = Header(g, area, weekStart.ToString("yyyy年M月d日") + " - " + weekStart.AddDays(6).ToString("M月d日") + "  第" + WeekOfYear(weekStart.AddDays(3)) + "周", weekStart);
            int bottom = area.Bottom - (int)PrintCommon.TextFont.GetHeight(g) - 4;
            float cw = area.Width / 7f, hh = PrintCommon.TextFont.GetHeight(g) + 4;
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center };
            for (int i = 0; i < 7; i++)
            {
                DateTime d = weekStart.AddDays(i);
                RectangleF head = new RectangleF(area.Left + i * cw, top, cw, hh);
                if (!blackWhite) g.FillRectangle(Brushes.LightGray, head);
                g.DrawString(PrintCommon.DayName(d) + " " + d.ToString("M/d"), PrintCommon.TextFont, Brushes.Black, head, center);
                // Each column's frame runs from the header down to the page-number strip.
                g.DrawRectangle(Pens.Black, head.X, top, cw, bottom - top);
                PrintCommon.DrawEventLines(g, new RectangleF(head.X + 2, top + hh + 2, cw - 4, bottom - top - hh - 2), events.FindAll(ev => PrintCommon.OnDay(ev, d)), blackWhite);
            }
            // Example: startWeek 10 and weekNo 12 print page 3.
            PrintCommon.DrawPageNumber(g, area, startWeek > 0 ? weekNo - startWeek + 1 : 1);
        }

        /// <summary>
        /// 日视图：上面是全天事件，下面是0-23点的时间格，事件写在开始的那个小时
        /// </summary>
        public void DrawDayView(Graphics g, PrintPageEventArgs e, DateTime day)
        {
            day = day.Date;
            Rectangle area = e.MarginBounds;
            // The fetched events are narrowed to those that overlap this day according to OnDay.
            List<CalendarEvent> events = PrintCommon.GetEvents(null, day, day.AddDays(1)).FindAll(ev => PrintCommon.OnDay(ev, day));
            int top = Header(g, area, day.ToString("yyyy年M月d日") + " " + PrintCommon.DayName(day), day);
            float lh = PrintCommon.TextFont.GetHeight(g);
            List<CalendarEvent> allDay = events.FindAll(PrintCommon.IsAllDay);
            if (allDay.Count > 0)
            {
                // The all-day band is one line per event, aligned with the event column 60 pixels
                // in, and it pushes the hour rows down.
                PrintCommon.DrawEventLines(g, new RectangleF(area.Left + 60, top, area.Width - 60, lh * allDay.Count), allDay, blackWhite);
                top += (int)(lh * allDay.Count) + 4;
            }
            int bottom = area.Bottom - (int)lh - 4;
            // The 24 hour rows share the height left between the all-day band and the page-number
            // strip.
            float rh = (bottom - top) / 24f;
            for (int h = 0; h < 24; h++)
            {
                float y = top + h * rh;
                g.DrawRectangle(Pens.Black, area.Left, y, area.Width, rh);
                g.DrawString(h.ToString("00") + ":00", PrintCommon.TextFont, Brushes.Black, area.Left + 2, y + 1);
                List<CalendarEvent> inHour = events.FindAll(ev =>
                {
                    DateTime s, en;
                    PrintCommon.Span(ev, out s, out en);
                    // A timed event that started on an earlier day goes in the 00:00 row, for
                    // example 22:30 the day before until 01:00. Any other timed event goes in the
                    // row of its start hour.
                    return !PrintCommon.IsAllDay(ev) && (s < day ? 0 : s.Hour) == h;
                });
                PrintCommon.DrawEventLines(g, new RectangleF(area.Left + 60, y + 1, area.Width - 62, rh - 1), inHour, blackWhite);
            }
            // The page number is the number of days since startDate plus 1.
            PrintCommon.DrawPageNumber(g, area, (day - startDate).Days + 1);
        }

        private int WeekOfYear(DateTime d)
        {
            // Week numbers come from the current culture's calendar, using the FirstFourDayWeek
            // rule and the chosen first day of the week.
            return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstFourDayWeek, sundayFirst ? DayOfWeek.Sunday : DayOfWeek.Monday);
        }

        private int Header(Graphics g, Rectangle area, string text, DateTime d)
        {
            int top = area.Top;
            if (title) top += PrintCommon.DrawTitle(g, area, text, blackWhite) + 4;
            if (smallMonth)
            {
                // The mini month is 140 by 90 at the right edge. Content is pushed 94 pixels down,
                // with or without a title.
                PrintCommon.DrawMiniMonth(g, new Rectangle(area.Right - 140, top, 140, 90), d.Year, d.Month, sundayFirst);
                top += 94;
            }
            return top;
        }
    }
}

/*
 * Helpers shared by the list, month, week and day print views. They work out an event occurrence's
 * local start and end, filter and colour events, find week starts, and draw titles, page numbers,
 * mini month grids and clipped event lines with GDI+. GetEvents reads its calendars and the
 * checked-calendar set from static fields on PrintPage1, so those must be filled before any view
 * draws. Span underlies OnDay, Text and the views' time columns. DrawEventLines combines Text with
 * EventBrush for each line it writes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DDay.iCal.Components;
using DesktopiCalendar.Kernel.Calendars;
namespace Jalveren.BigCalendar.Print
{
    /// <summary>
    /// 打印视图和日程编辑器共用的事件时间与绘制方法
    /// </summary>
    internal static class PrintCommon
    {
        /// <summary>
        /// Indexed by the DayOfWeek value with Sunday at 0. Monday-first layouts rotate the index
        /// by one.
        /// </summary>
        public static readonly string[] DayNames = { "日", "一", "二", "三", "四", "五", "六" };
        public static readonly Font TitleFont = new Font("Microsoft YaHei", 16F, FontStyle.Bold);
        public static readonly Font TextFont = new Font("Microsoft YaHei", 8F);
        public static readonly Font SmallFont = new Font("Microsoft YaHei", 6F);

        /// <summary>
        /// 事件在本地时间中的开始和结束（全天事件用日期本身，与eventUC相同）
        /// </summary>
        public static void Span(CalendarEvent ev, out DateTime start, out DateTime end)
        {
            Event evt = ev.ObjOccurrence.Component as Event;
            // All-day events keep their stored date values. Only timed events go through the
            // UTC-to-local conversion below.
            if (evt != null && evt.IsAllDay)
            {
                start = ev.ObjOccurrence.Period.StartTime.Value;
                end = ev.ObjOccurrence.Period.EndTime.Value;
            }
            else
            {
                // Timed events are converted from UTC to the machine's local zone, so every view
                // prints them in local time.
                start = ev.ObjOccurrence.Period.StartTime.UTC.ToLocalTime();
                end = ev.ObjOccurrence.Period.EndTime.UTC.ToLocalTime();
            }
        }

        public static bool OnDay(CalendarEvent ev, DateTime day)
        {
            DateTime start, end;
            Span(ev, out start, out end);
            day = day.Date;
            // Example for an all-day event stored as day D to D+1. For D: D < D+1 and D+1 > D, so
            // it is on the day. For D+1: the end D+1 is not after D+1 and the start is before D+1,
            // so it is not on that day. The start >= day clause keeps a zero-length event at
            // exactly midnight, where end > day fails.
            return start < day.AddDays(1) && (end > day || start >= day);
        }

        public static bool IsAllDay(CalendarEvent ev)
        {
            Event evt = ev.ObjOccurrence.Component as Event;
            return evt != null && evt.IsAllDay;
        }

        public static string Summary(CalendarEvent ev)
        {
            Event evt = ev.ObjOccurrence.Component as Event;
            // Returns "" for a component that is not an Event and for a missing summary.
            return evt == null ? "" : ((string)evt.Summary ?? "");
        }

        /// <summary>
        /// 一行事件文字：全天事件只有主题，其余在前面加开始时间
        /// </summary>
        public static string Text(CalendarEvent ev)
        {
            if (IsAllDay(ev)) return Summary(ev);
            DateTime start, end;
            Span(ev, out start, out end);
            // Example: a timed event starting at 9:05 with summary "Meeting" gives "09:05
            // Meeting".
            return start.ToString("HH:mm") + " " + Summary(ev);
        }

        /// <summary>
        /// 时间段内的事件，只留PrintPage1日历列表中勾选的日历的
        /// </summary>
        public static List<CalendarEvent> GetEvents(CalendarManager cals, DateTime from, DateTime to)
        {
            List<CalendarEvent> list = new List<CalendarEvent>();
            (cals ?? PrintPage1.objPrintCalendars).GetEvents(list, from, to);
            // Fetching fills the list for the range. Events whose calendar is not in
            // PrintPage1.checkedCalendars are then removed.
            list.RemoveAll(ev => !PrintPage1.checkedCalendars.Contains(ev.ObjCalendarInfo));
            return list;
        }

        public static Brush EventBrush(CalendarEvent ev, bool blackWhite)
        {
            if (blackWhite || ev.ObjCalendarInfo == null) return Brushes.Black;
            Color c = ev.ObjCalendarInfo.Color;
            // Very light colours, where R+G+B exceeds 600 (for example 220,200,190 = 610), print
            // in black instead. The alpha is forced to 255 so the text is opaque.
            return (c.R + c.G + c.B > 600) ? Brushes.Black : new SolidBrush(Color.FromArgb(255, c));
        }

        public static DateTime FirstOfWeek(DateTime d, bool sundayFirst)
        {
            // diff is the number of days back to the week's first day. Adding 7 keeps it
            // non-negative. Example: Monday-first with a Sunday gives (0-1+7)%7 = 6, so the result
            // is the Monday six days earlier.
            int diff = ((int)d.DayOfWeek - (sundayFirst ? 0 : 1) + 7) % 7;
            return d.Date.AddDays(-diff);
        }

        public static string DayName(DateTime d)
        {
            return "星期" + DayNames[(int)d.DayOfWeek];
        }

        /// <summary>
        /// 标题：居中大字，彩色时带浅色底
        /// </summary>
        public static int DrawTitle(Graphics g, Rectangle area, string text, bool blackWhite)
        {
            // Returns the band height, the font height plus 10, so callers can start their content
            // below the title.
            int h = (int)TitleFont.GetHeight(g) + 10;
            Rectangle r = new Rectangle(area.Left, area.Top, area.Width, h);
            if (!blackWhite) g.FillRectangle(Brushes.LightSteelBlue, r);
            StringFormat f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            g.DrawString(text, TitleFont, Brushes.Black, r, f);
            return h;
        }

        public static void DrawPageNumber(Graphics g, Rectangle area, int pageNo)
        {
            StringFormat f = new StringFormat { Alignment = StringAlignment.Center };
            // Drawn in a strip one text line high at the bottom of area. The views stop their
            // content a line plus 4 pixels above the bottom to leave room for it.
            g.DrawString("- " + pageNo + " -", TextFont, Brushes.Black, new RectangleF(area.Left, area.Bottom - TextFont.GetHeight(g), area.Width, TextFont.GetHeight(g) + 2), f);
        }

        /// <summary>
        /// 小月历：月份标题、星期行和日期
        /// </summary>
        public static void DrawMiniMonth(Graphics g, Rectangle r, int year, int month, bool sundayFirst)
        {
            DateTime first = new DateTime(year, month, 1);
            // Seven columns and eight rows: the month label, the weekday row, and six week rows.
            float cw = r.Width / 7f, ch = r.Height / 8f;
            StringFormat f = new StringFormat { Alignment = StringAlignment.Center };
            g.DrawString(first.ToString("yyyy-MM"), SmallFont, Brushes.Black, new RectangleF(r.Left, r.Top, r.Width, ch), f);
            for (int i = 0; i < 7; i++)
                g.DrawString(DayNames[(i + (sundayFirst ? 0 : 1)) % 7], SmallFont, Brushes.Black, new RectangleF(r.Left + i * cw, r.Top + ch, cw, ch), f);
            DateTime d = FirstOfWeek(first, sundayFirst);
            // 42 days from the week start cover any month. Days of neighbouring months are skipped
            // and leave blank cells.
            for (int i = 0; i < 42; i++, d = d.AddDays(1))
            {
                if (d.Month != month) continue;
                // The row is i/7 + 2, which places the date below the label and weekday rows.
                g.DrawString(d.Day.ToString(), SmallFont, Brushes.Black, new RectangleF(r.Left + (i % 7) * cw, r.Top + (i / 7 + 2) * ch, cw, ch), f);
            }
        }

        /// <summary>
        /// 在方框内逐行写事件，放不下时最后一行写“…”
        /// </summary>
        public static void DrawEventLines(Graphics g, RectangleF r, List<CalendarEvent> events, bool blackWhite)
        {
            float lh = TextFont.GetHeight(g), y = r.Top;
            // NoWrap with ellipsis trimming keeps each event on one line and cuts long text.
            StringFormat f = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter };
            for (int i = 0; i < events.Count; i++, y += lh)
            {
                // If this line and one more would not fit and events remain after it, "…" takes
                // this line and drawing stops. The last event is written whenever its own line
                // fits. Example with a box 3 lines high and 5 events: two events are written, then
                // "…". With 3 events, all three are written.
                if (y + 2 * lh > r.Bottom && i < events.Count - 1)
                {
                    g.DrawString("…", TextFont, Brushes.Black, new RectangleF(r.Left, y, r.Width, lh), f);
                    return;
                }
                g.DrawString(Text(events[i]), TextFont, EventBrush(events[i], blackWhite), new RectangleF(r.Left, y, r.Width, lh), f);
            }
        }
    }
}

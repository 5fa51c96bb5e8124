/*
 * Draws one month per page. The page has an optional title, optional mini calendars of the
 * previous and next months, a weekday header row, then six rows of seven day cells that each list
 * that day's events. Both public methods end in Draw with a rectangle inside the margins. The
 * preview method takes the page size from its caller, and the print method takes it from
 * PageBounds. Events for all 42 visible days are fetched once and then filtered per cell with
 * OnDay.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using DesktopiCalendar.Kernel.Calendars;
namespace Jalveren.BigCalendar.Print
{
    /// <summary>
    /// 月视图打印：一页一个月，6×7的日期格，每格写当天的事件
    /// </summary>
    public class PrintMonthView
    {
        private int year, month;
        /// <summary>
        /// Passed to GetEvents. Null falls back to the print page's calendars.
        /// </summary>
        private CalendarManager cals;
        private bool title, blackWhite, sundayFirst, smallMonth;

        public PrintMonthView(int year, int month, CalendarManager cals, bool title, bool blackWhite, bool sundayFirst, bool smallMonth)
        {
            this.year = year;
            this.month = month;
            this.cals = cals;
            this.title = title;
            this.blackWhite = blackWhite;
            this.sundayFirst = sundayFirst;
            this.smallMonth = smallMonth;
        }

        /// <summary>
        /// 预览时绘制，页面大小由调用者给出
        /// </summary>
        public void DrawPreviewMonthView(Graphics g, bool landscape, int pageNo, int pageWidth, int pageHeight, Margins margins)
        {
            // The drawing area is the page size minus the margins. Example: a page 1100 wide with
            // 50 on each side gives 1000.
            Draw(g, new Rectangle(margins.Left, margins.Top, pageWidth - margins.Left - margins.Right, pageHeight - margins.Top - margins.Bottom), pageNo);
        }

        /// <summary>
        /// 打印时绘制
        /// </summary>
        public void DrawMonthView(Graphics g, bool landscape, int pageNo, Margins margins, PrintPageEventArgs e)
        {
            // The margins come from the caller, not from e.MarginBounds.
            DrawPreviewMonthView(g, landscape, pageNo, e.PageBounds.Width, e.PageBounds.Height, margins);
        }

        private void Draw(Graphics g, Rectangle area, int pageNo)
        {
            DateTime first = new DateTime(year, month, 1);
            DateTime gridStart = PrintCommon.FirstOfWeek(first, sundayFirst);
            // Six full weeks from the grid start, which covers any month's leading and trailing
            // days.
            List<CalendarEvent> events = PrintCommon.GetEvents(cals, gridStart, gridStart.AddDays(42));
            int top = area.Top;
            if (title || smallMonth)
            {
                int h = title ? PrintCommon.DrawTitle(g, area, first.ToString("yyyy年M月"), blackWhite) : 0;
                if (smallMonth)
                {
                    // The mini calendars are at least 90 high, or as high as the title, and at
                    // most 150 wide or a fifth of the area. The previous month goes at the left
                    // and the next month at the right, over the title band.
                    int mh = Math.Max(h, 90), mw = Math.Min(150, area.Width / 5);
                    DateTime prev = first.AddMonths(-1), next = first.AddMonths(1);
                    PrintCommon.DrawMiniMonth(g, new Rectangle(area.Left, top, mw, mh), prev.Year, prev.Month, sundayFirst);
                    PrintCommon.DrawMiniMonth(g, new Rectangle(area.Right - mw, top, mw, mh), next.Year, next.Month, sundayFirst);
                    // The header band takes the mini calendars' height, which is never less than
                    // the title's.
                    h = mh;
                }
                top += h + 5;
            }
            int bottom = area.Bottom - (int)PrintCommon.TextFont.GetHeight(g) - 4;
            // The six week rows share the height left below the weekday row, above the page-number
            // strip.
            float cw = area.Width / 7f, hh = PrintCommon.TextFont.GetHeight(g) + 4, ch = (bottom - top - hh) / 6f;
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center };
            for (int i = 0; i < 7; i++)
            {
                RectangleF r = new RectangleF(area.Left + i * cw, top, cw, hh);
                if (!blackWhite) g.FillRectangle(Brushes.LightGray, r);
                // Monday-first rotates the names, so column 0 shows DayNames[1].
                g.DrawString(PrintCommon.DayNames[(i + (sundayFirst ? 0 : 1)) % 7], PrintCommon.TextFont, Brushes.Black, r, center);
            }
            DateTime d = gridStart;
            for (int i = 0; i < 42; i++, d = d.AddDays(1))
            {
                RectangleF cell = new RectangleF(area.Left + (i % 7) * cw, top + hh + (i / 7) * ch, cw, ch);
                g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
                // Days outside the printed month are shown in gray.
                g.DrawString(d.Day.ToString(), PrintCommon.TextFont, d.Month == month ? Brushes.Black : Brushes.Gray, cell.X + 2, cell.Y + 1);
                // FindAll runs the lambda at once, so it sees the current value of d.
                List<CalendarEvent> dayEvents = events.FindAll(ev => PrintCommon.OnDay(ev, d));
                // Event lines start below the day number, inset 2 pixels on each side.
                PrintCommon.DrawEventLines(g, new RectangleF(cell.X + 2, cell.Y + hh, cell.Width - 4, cell.Height - hh), dayEvents, blackWhite);
            }
            PrintCommon.DrawPageNumber(g, area, pageNo);
        }
    }
}

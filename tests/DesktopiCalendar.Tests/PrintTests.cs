using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Core;
using Jalveren.BigCalendar.Print;
using Xunit;

namespace DesktopiCalendar.Tests
{
    // A print controller that needs no printer: every page is drawn onto a white bitmap.
    class BitmapPrintController : PrintController
    {
        public List<Bitmap> Pages = new List<Bitmap>();

        public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
        {
            Bitmap page = new Bitmap(e.PageBounds.Width, e.PageBounds.Height);
            Pages.Add(page);
            Graphics g = Graphics.FromImage(page);
            g.Clear(Color.White);
            return g;
        }
    }

    // Mono takes its printers from CUPS, and with none every PageSettings getter throws InvalidPrinterException, also
    // under a controller that never reaches a printer. Test scaffolding: a printer name is registered in Mono's printing
    // service and the document points at it. Does nothing outside Mono.
    static class FakePrinter
    {
        public static void Use(PrintDocument doc)
        {
            Type unix = typeof(PrinterSettings).Assembly.GetType("System.Drawing.Printing.PrintingServicesUnix");
            if (unix == null) return;
            ((Hashtable)unix.GetField("installed_printers", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))["Test printer"] = null;
            typeof(PrinterSettings).GetField("printer_name", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(doc.PrinterSettings, "Test printer");
        }
    }

    public class PrintTests
    {
        // One more event in December 2026, for paging across a year.
        static readonly string WithDecember = TestCalendars.Sample.Replace("END:VCALENDAR",
            "BEGIN:VEVENT\r\nUID:dec-1\r\nDTSTAMP:20260301T000000Z\r\nDTSTART:20261208T190000\r\nDTEND:20261208T220000\r\n" +
            "SUMMARY:December party\r\nEND:VEVENT\r\nEND:VCALENDAR");

        // Only the meeting of Tuesday 10 March: a view of another month, week or day draws no event.
        static readonly string Meeting = EventEditTests.Empty.Replace("END:VCALENDAR", "BEGIN:VEVENT\r\nUID:single-1\r\nDTSTAMP:20260301T000000Z\r\n" +
            "DTSTART:20260310T090000\r\nDTEND:20260310T100000\r\nSUMMARY:Team meeting\r\nEND:VEVENT\r\nEND:VCALENDAR");

        public PrintTests() { TestEnvironment.Init(); }

        // Pixels near the calendar colour (TestCalendars gives every calendar SteelBlue): event text in colour printing.
        static int EventPixels(Bitmap page)
        {
            BitmapData data = page.LockBits(new Rectangle(0, 0, page.Width, page.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int[] px = new int[page.Width * page.Height];
            Marshal.Copy(data.Scan0, px, 0, px.Length);
            page.UnlockBits(data);
            Color blue = Color.SteelBlue;
            return px.Count(p => Math.Abs(((p >> 16) & 255) - blue.R) < 30 && Math.Abs(((p >> 8) & 255) - blue.G) < 30 && Math.Abs((p & 255) - blue.B) < 30);
        }

        // PrintPage1's own preview path (printPrieviewDoc with OnPrintPreviewPage), drawn onto a bitmap.
        static Bitmap Preview(ViewType view, CalendarManager cals, DateTime date, Action<PrintPage1> change = null)
        {
            using (PrintPage1 page = new PrintPage1(date, view, cals))
            {
                change?.Invoke(page);
                BitmapPrintController controller = new BitmapPrintController();
                FakePrinter.Use(page.printPrieviewDoc);
                page.printPrieviewDoc.PrintController = controller;
                page.printPrieviewDoc.Print();
                return controller.Pages.Single();
            }
        }

        // The meeting moved to the given day, previewed with the editor on that day.
        [Theory]
        [InlineData(ViewType.Month, "20260310")]
        [InlineData(ViewType.Week, "20260310")]
        [InlineData(ViewType.Week, "20270101")] // Friday 1 January, in the week of 28 December
        [InlineData(ViewType.Day, "20260310")]
        [InlineData(ViewType.List, "20260310")]
        public void PreviewDrawsTheEventsOfTheView(ViewType view, string day)
        {
            CalendarManager cals = TestCalendars.Load(("cal-1", Meeting.Replace("20260310", day)));
            Assert.True(EventPixels(Preview(view, cals, DateTime.ParseExact(day, "yyyyMMdd", null))) > 20);
        }

        [Fact]
        public void UntickedCalendarIsLeftOutOfThePreview()
        {
            CalendarManager cals = TestCalendars.Load(("cal-1", Meeting));
            Assert.Equal(0, EventPixels(Preview(ViewType.Month, cals, new DateTime(2026, 3, 10), page =>
                page.Controls.Find("calendarListView1", true)[0].Controls.OfType<TreeView>().Single().Nodes[0].Nodes[0].Checked = false)));
            Assert.True(cals.ListCategory[0].ListItem[0].IsActive); // still in use elsewhere
        }

        // Step 1 for the view, left by step1 as "Next" leaves it, then step 2 prints pages from..to (0 = all pages);
        // returns the printed pages.
        static List<Bitmap> Print(CalendarManager cals, DateTime start, ViewType view, Action<PrintPage1> step1, int from, int to)
        {
            using (PrintPage1 page = new PrintPage1(start, view, cals))
            {
                step1(page);
            }
            using (PrintPage2 step2 = new PrintPage2())
            {
                BitmapPrintController controller = new BitmapPrintController();
                FakePrinter.Use(step2.Document);
                FakePrinter.Use(Ui.Get<PrintPage1>(step2, "printPage").printPrieviewDoc); // week and day pages read its margins
                step2.Document.PrintController = controller;
                step2.Show();
                if (from > 0)
                {
                    ((RadioButton)step2.Controls.Find("radioSome", true)[0]).Checked = true;
                    ((NumericUpDown)step2.Controls.Find("numFrom", true)[0]).Value = from;
                    ((NumericUpDown)step2.Controls.Find("numTo", true)[0]).Value = to;
                }
                ((Button)step2.Controls.Find("buttonPrint", true)[0]).PerformClick();
                return controller.Pages;
            }
        }

        // What "Next" leaves for step 2 with the end "N months on".
        static List<Bitmap> PrintMonths(CalendarManager cals, DateTime start, int endYear, int endMonth, int from, int to) =>
            Print(cals, start, ViewType.Month, page => { PrintPage1.endYear = endYear; PrintPage1.endMonth = endMonth; }, from, to);

        [Fact]
        public void PrintPage2PrintsTheChosenPages()
        {
            CalendarManager cals = TestCalendars.Load(("cal-1", WithDecember));
            // March to June 2026: the events are in March only.
            List<Bitmap> all = PrintMonths(cals, new DateTime(2026, 3, 10), 2026, 6, 0, 0);
            Assert.Equal(4, all.Count);
            Assert.True(EventPixels(all[0]) > 20);
            Assert.True(EventPixels(all[1]) > 0); // April's grid starts with the standup of Monday 30 March
            Assert.True(all.Skip(2).All(p => EventPixels(p) == 0));

            List<Bitmap> some = PrintMonths(cals, new DateTime(2026, 3, 10), 2026, 6, 3, 4);
            Assert.Equal(2, some.Count);
            Assert.True(some.All(p => EventPixels(p) == 0));

            // December 2025 to December 2026: page 13 is December 2026.
            Assert.True(EventPixels(PrintMonths(cals, new DateTime(2025, 12, 10), 2026, 12, 13, 13).Single()) > 20);
        }

        // Weeks from 10 December 2026 to 20 January 2027 (the end year the range's own): the pages go on past the
        // year end, seven weeks, the first with the December party.
        [Fact]
        public void WeekRangeIntoTheNextYearPrintsEveryWeek()
        {
            CalendarManager cals = TestCalendars.Load(("cal-1", WithDecember));
            List<Bitmap> pages = Print(cals, new DateTime(2026, 12, 10), ViewType.Week, page =>
            {
                ((ComboBox)page.Controls.Find("comboBox_EndTime", true)[0]).SelectedIndex = 3; // by date
                ((DateTimePicker)page.Controls.Find("dateTimePicker2", true)[0]).Value = new DateTime(2027, 1, 20);
                PrintPage1.endYear = 2027;
            }, 0, 0);
            Assert.Equal(7, pages.Count);
            Assert.True(EventPixels(pages[0]) > 20);
        }
    }
}

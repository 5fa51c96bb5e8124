// Stand-in replacement of the DDay.iCal library: expansion of DTSTART + RRULE (FREQ, INTERVAL, COUNT, UNTIL,
// BYDAY with ordinals, BYMONTHDAY, BYMONTH, BYSETPOS, WKST). Own code written from the program's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DDay.iCal.DataTypes;

namespace DDay.iCal
{
    internal static class Recurrence
    {
        /// <summary>Wall-clock starts (in DTSTART's frame) of DTSTART and its rule, ascending, while toUtc(start) &lt;= to.
        /// DTSTART is always the first one; COUNT includes it.</summary>
        public static IEnumerable<DateTime> Expand(DateTime start, RecurrencePattern rule, Func<DateTime, DateTime> toUtc, DateTime to, bool hasTime)
        {
            if (toUtc(start) > to) yield break;
            yield return start;
            if (rule == null || rule.Frequency == FrequencyType.None) yield break;
            int count = 1, n = rule.Interval;
            var until = rule.Until;
            for (long k = 0; k < 200000; k++)
            {
                var set = PeriodSet(start, rule, k * n);
                if (set == null) yield break;
                foreach (var c in set)
                {
                    if (c <= start) continue;
                    if (until != null && !(until.HasTime && hasTime ? (until.IsUniversalTime ? toUtc(c) <= until.UTC : c <= until.Value) : c.Date <= until.Value.Date))
                        yield break;
                    if (toUtc(c) > to) yield break;
                    if (rule.Count > 0 && ++count > rule.Count) yield break;
                    yield return c;
                }
            }
        }

        /// <summary>The sorted candidates of the period that lies idx periods after DTSTART's; null past year 9999.</summary>
        static List<DateTime> PeriodSet(DateTime s, RecurrencePattern r, long idx)
        {
            var days = new List<DateTime>();
            try
            {
                switch (r.Frequency)
                {
                    case FrequencyType.Daily:
                        var d = s.Date.AddDays(idx);
                        if (DayMatches(d, r)) days.Add(d);
                        break;
                    case FrequencyType.Weekly:
                        var ws = s.Date.AddDays(-(((int)s.DayOfWeek - (int)r.Wkst + 7) % 7)).AddDays(7 * idx);
                        for (int i = 0; i < 7; i++)
                        {
                            var w = ws.AddDays(i);
                            bool day = r.ByDay.Count == 0 ? w.DayOfWeek == s.DayOfWeek : r.ByDay.Any(b => b.DayOfWeek == w.DayOfWeek);
                            if (day && (r.ByMonth.Count == 0 || r.ByMonth.Contains(w.Month))) days.Add(w);
                        }
                        break;
                    case FrequencyType.Monthly:
                        var m = new DateTime(s.Year, s.Month, 1).AddMonths(checked((int)idx));
                        if (r.ByMonth.Count == 0 || r.ByMonth.Contains(m.Month)) days.AddRange(MonthDays(m, r, s.Day));
                        break;
                    case FrequencyType.Yearly:
                        int y = checked(s.Year + (int)idx);
                        if (y > 9999) return null;
                        if (r.ByMonth.Count == 0 && r.ByMonthDay.Count == 0 && r.ByDay.Count > 0)
                        {
                            int diy = DateTime.IsLeapYear(y) ? 366 : 365;
                            for (int doy = 1; doy <= diy; doy++)
                            {
                                var yd = new DateTime(y, 1, 1).AddDays(doy - 1);
                                if (r.ByDay.Any(b => b.DayOfWeek == yd.DayOfWeek && Ordinal(b.Num, doy, diy))) days.Add(yd);
                            }
                        }
                        else
                        {
                            var months = r.ByMonth.Count > 0 ? r.ByMonth.Where(x => x >= 1 && x <= 12) : r.ByMonthDay.Count > 0 || r.ByDay.Count > 0 ? Enumerable.Range(1, 12) : new[] { s.Month };
                            foreach (var mo in months) days.AddRange(MonthDays(new DateTime(y, mo, 1), r, s.Day));
                        }
                        break;
                    // Secondly, minutely and hourly rules end up here and give null, so Expand
                    // yields only DTSTART for them; DDay.iCal does expand rules of those
                    // frequencies.
                    default: return null;
                }
            }
            catch (ArgumentOutOfRangeException) { return null; }
            catch (OverflowException) { return null; }
            if (days.Count > 0 && days[days.Count - 1].Date > DateTime.MaxValue.Date.AddDays(-1)) return null;
            var list = days.Distinct().OrderBy(x => x).Select(x => x.Date + s.TimeOfDay).ToList();
            if (r.BySetPos.Count == 0) return list;
            return r.BySetPos.Select(p => p > 0 ? p - 1 : list.Count + p).Where(i => i >= 0 && i < list.Count)
                .Select(i => list[i]).Distinct().OrderBy(x => x).ToList();
        }

        /// <summary>Is day number `pos` (1-based, of `total`) the num-th (or -num-th from the end) such weekday? 0 = any.</summary>
        static bool Ordinal(int num, int pos, int total) => num == 0 || num == (pos - 1) / 7 + 1 || num == -((total - pos) / 7 + 1);

        static bool DayMatches(DateTime d, RecurrencePattern r)
        {
            int dim = DateTime.DaysInMonth(d.Year, d.Month);
            return (r.ByMonth.Count == 0 || r.ByMonth.Contains(d.Month))
                && (r.ByMonthDay.Count == 0 || r.ByMonthDay.Any(x => x == d.Day || x == d.Day - dim - 1))
                && (r.ByDay.Count == 0 || r.ByDay.Any(b => b.DayOfWeek == d.DayOfWeek));
        }

        /// <summary>Days of the month starting at `first` chosen by BYMONTHDAY and/or BYDAY, else the day `defDay`.</summary>
        static IEnumerable<DateTime> MonthDays(DateTime first, RecurrencePattern r, int defDay)
        {
            int dim = DateTime.DaysInMonth(first.Year, first.Month);
            for (int day = 1; day <= dim; day++)
            {
                var d = first.AddDays(day - 1);
                bool md = r.ByMonthDay.Count == 0 || r.ByMonthDay.Any(x => x == day || x == day - dim - 1);
                bool wd = r.ByDay.Count == 0 || r.ByDay.Any(b => b.DayOfWeek == d.DayOfWeek && Ordinal(b.Num, day, dim));
                if (r.ByMonthDay.Count == 0 && r.ByDay.Count == 0 ? day == defDay : md && wd) yield return d;
            }
        }
    }
}

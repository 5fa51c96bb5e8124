// Stand-in replacement of the DDay.iCal library: the value types (date-times, periods, recurrence rules,
// durations, texts, triggers). Own code written from the program's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DDay.iCal.Components;

namespace DDay.iCal.DataTypes
{
    public enum FrequencyType { None, Secondly, Minutely, Hourly, Daily, Weekly, Monthly, Yearly }

    public enum TodoStatus { None, NeedsAction, InProcess, Completed, Cancelled }

    /// <summary>A date or date-time: UTC (IsUniversalTime), with a TZID, or floating (local); date-only when !HasTime.</summary>
    public class iCalDateTime
    {
        public iCalDateTime() { }
        public iCalDateTime(DateTime value) { Value = value; IsUniversalTime = value.Kind == DateTimeKind.Utc; }

        DateTime value;
        /// <summary>Wall clock in the value's own frame (midnight for a DATE).</summary>
        public DateTime Value { get => HasTime ? value : value.Date; set => this.value = value; }
        bool isUtc;
        /// <summary>A UTC date-time ("...Z"); setting true makes the value a date-time.</summary>
        public bool IsUniversalTime { get => isUtc; set { isUtc = value; if (value) HasTime = true; } }
        /// <summary>False for a DATE value (all-day).</summary>
        public bool HasTime { get; set; } = true;
        public string TZID { get; set; }
        /// <summary>The object holding this value; its calendar resolves the TZID.</summary>
        public iCalObject Owner { get; set; }

        public DateTime UTC => ToUtc(Value);
        public DateTime Date => Value.Date;

        /// <summary>Turns a wall clock of this value's frame into a UTC instant.</summary>
        public DateTime ToUtc(DateTime wall)
        {
            if (!HasTime) wall = wall.Date;
            if (IsUniversalTime && HasTime) return DateTime.SpecifyKind(wall, DateTimeKind.Utc);
            if (TZID != null && HasTime)
            {
                var zone = Owner?.iCalendar?.FindTimeZone(TZID);
                if (zone != null) return DateTime.SpecifyKind(wall - zone.GetOffset(wall), DateTimeKind.Utc);
                var sys = SystemZone(TZID);
                if (sys != null) return DateTime.SpecifyKind(wall - sys.GetUtcOffset(DateTime.SpecifyKind(wall, DateTimeKind.Unspecified)), DateTimeKind.Utc);
            }
            return DateTime.SpecifyKind(wall, DateTimeKind.Local).ToUniversalTime();
        }

        static readonly Dictionary<string, TimeZoneInfo> sysZones = new Dictionary<string, TimeZoneInfo>(StringComparer.OrdinalIgnoreCase);
        static TimeZoneInfo SystemZone(string id)
        {
            lock (sysZones)
            {
                if (!sysZones.TryGetValue(id, out var tz))
                {
                    try { tz = TimeZoneInfo.FindSystemTimeZoneById(id); } catch { tz = null; }
                    sysZones[id] = tz;
                }
                return tz;
            }
        }

        /// <summary>A value of the same frame (UTC/TZID/floating/date) with another wall clock.</summary>
        public iCalDateTime CopyWith(DateTime wall) =>
            new iCalDateTime { Value = wall, IsUniversalTime = IsUniversalTime, HasTime = HasTime, TZID = TZID, Owner = Owner };
        public iCalDateTime Copy() => CopyWith(Value);

        public iCalDateTime AddMonths(int n) => CopyWith(Value.AddMonths(n));

        public static implicit operator iCalDateTime(DateTime dt) => new iCalDateTime(dt);
        public static TimeSpan operator -(iCalDateTime a, iCalDateTime b) => a.UTC - b.UTC;

        public override string ToString() => !HasTime ? Value.ToString("yyyyMMdd") : Value.ToString("yyyyMMdd'T'HHmmss") + (IsUniversalTime ? "Z" : "");

        /// <summary>Reads "yyyyMMdd", "yyyyMMddTHHmmss" or "...Z"; null when the text is no date.</summary>
        public static iCalDateTime Parse(string s, string tzid, iCalObject owner)
        {
            s = (s ?? "").Trim();
            bool utc = s.EndsWith("Z", StringComparison.OrdinalIgnoreCase);
            if (utc) s = s.Substring(0, s.Length - 1);
            string[] formats = { "yyyyMMdd'T'HHmmss", "yyyyMMdd'T'HHmm", "yyyyMMdd" };
            if (!DateTime.TryParseExact(s, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt)) return null;
            var r = new iCalDateTime { Value = dt, HasTime = s.Length > 8, Owner = owner };
            if (r.HasTime && utc) { r.IsUniversalTime = true; r.Value = DateTime.SpecifyKind(dt, DateTimeKind.Utc); }
            else if (r.HasTime) r.TZID = string.IsNullOrEmpty(tzid) ? null : tzid;
            return r;
        }

        /// <summary>Parameter text of this value's frame (";VALUE=DATE", ";TZID=...", or empty).</summary>
        internal string FrameParams => !HasTime ? ";VALUE=DATE" : (!IsUniversalTime && TZID != null ? ";TZID=" + TZID : "");
    }

    public class Period
    {
        public Period() { }
        public Period(iCalDateTime start, iCalDateTime end) { StartTime = start; EndTime = end; }
        public iCalDateTime StartTime { get; set; }
        public iCalDateTime EndTime { get; set; }
    }

    /// <summary>A weekday of BYDAY, with an ordinal (0 = every such day; -1 = the last).</summary>
    public class DaySpecifier
    {
        public DaySpecifier(DayOfWeek day) { DayOfWeek = day; }
        public DaySpecifier(DayOfWeek day, int num) { DayOfWeek = day; Num = num; }
        public DayOfWeek DayOfWeek { get; set; }
        public int Num { get; set; }
        public override string ToString() => (Num != 0 ? Num.ToString(CultureInfo.InvariantCulture) : "") + RecurrencePattern.DayNames[(int)DayOfWeek];
    }

    /// <summary>An RRULE.</summary>
    public class RecurrencePattern
    {
        internal static readonly string[] DayNames = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };
        int interval = 1;

        public RecurrencePattern() { }
        public RecurrencePattern(string rule) { Parse(rule); }

        public FrequencyType Frequency { get; set; }
        /// <summary>Every how many periods; reads 1 when unset.</summary>
        public int Interval { get => interval < 1 ? 1 : interval; set => interval = value; }
        /// <summary>Number of occurrences; 0 = no COUNT.</summary>
        public int Count { get; set; }
        public iCalDateTime Until { get; set; }
        public DayOfWeek Wkst { get; set; } = DayOfWeek.Monday;
        public List<DaySpecifier> ByDay { get; set; } = new List<DaySpecifier>();
        public List<int> ByMonthDay { get; set; } = new List<int>();
        public List<int> ByMonth { get; set; } = new List<int>();
        public List<int> BySetPos { get; set; } = new List<int>();
        /// <summary>Parts this library does not evaluate (BYHOUR, BYYEARDAY...), written back as read.</summary>
        public List<string> OtherParts { get; } = new List<string>();

        void Parse(string rule)
        {
            foreach (var part in (rule ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                string k = part.Substring(0, eq).Trim().ToUpperInvariant(), v = part.Substring(eq + 1).Trim();
                var items = v.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                switch (k)
                {
                    case "FREQ": Frequency = Enum.TryParse(v, true, out FrequencyType f) ? f : FrequencyType.None; break;
                    case "INTERVAL": int.TryParse(v, out interval); break;
                    case "COUNT": int.TryParse(v, out var c); Count = c; break;
                    case "UNTIL": Until = iCalDateTime.Parse(v, null, null); break;
                    case "WKST": Wkst = ParseDay(v) ?? DayOfWeek.Monday; break;
                    case "BYMONTHDAY": ByMonthDay = Ints(items); break;
                    case "BYMONTH": ByMonth = Ints(items); break;
                    case "BYSETPOS": BySetPos = Ints(items); break;
                    case "BYDAY":
                        foreach (var d in items)
                        {
                            var t = d.Trim().ToUpperInvariant();
                            var day = t.Length >= 2 ? ParseDay(t.Substring(t.Length - 2)) : null;
                            if (day == null) continue;
                            int.TryParse(t.Substring(0, t.Length - 2), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var n);
                            ByDay.Add(new DaySpecifier(day.Value, n));
                        }
                        break;
                    // Every part not named above, BYHOUR, BYMINUTE, BYSECOND, BYYEARDAY and
                    // BYWEEKNO included, is kept here only as text to write back, so expansion
                    // ignores it; DDay.iCal's RecurrencePattern instead reads these parts into its
                    // own lists and applies them when it evaluates the rule.
                    default: OtherParts.Add(part.Trim()); break;
                }
            }
        }

        static List<int> Ints(string[] items) =>
            items.Select(s => int.TryParse(s.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var n) ? n : 0).Where(n => n != 0).ToList();

        static DayOfWeek? ParseDay(string s)
        {
            int i = Array.IndexOf(DayNames, s.Trim().ToUpperInvariant());
            return i < 0 ? (DayOfWeek?)null : (DayOfWeek)i;
        }

        /// <summary>The RRULE value text.</summary>
        public override string ToString()
        {
            var p = new List<string> { "FREQ=" + Frequency.ToString().ToUpperInvariant() };
            if (Until != null)
                p.Add("UNTIL=" + (Until.IsUniversalTime || Until.Value.TimeOfDay != TimeSpan.Zero ? Until.ToString() : Until.Value.ToString("yyyyMMdd")));
            if (Count > 0) p.Add("COUNT=" + Count);
            if (Interval != 1) p.Add("INTERVAL=" + Interval);
            if (ByMonth.Count > 0) p.Add("BYMONTH=" + string.Join(",", ByMonth));
            if (ByMonthDay.Count > 0) p.Add("BYMONTHDAY=" + string.Join(",", ByMonthDay));
            if (ByDay.Count > 0) p.Add("BYDAY=" + string.Join(",", ByDay));
            if (BySetPos.Count > 0) p.Add("BYSETPOS=" + string.Join(",", BySetPos));
            p.AddRange(OtherParts);
            if (Wkst != DayOfWeek.Monday) p.Add("WKST=" + DayNames[(int)Wkst]);
            return string.Join(";", p);
        }
    }

    /// <summary>The values of one EXDATE (or RDATE) line.</summary>
    public class RecurrenceDates
    {
        public List<iCalDateTime> Items { get; } = new List<iCalDateTime>();
        public void Add(iCalDateTime dt) { if (dt != null) Items.Add(dt); }
    }

    public class Duration
    {
        public Duration(TimeSpan value) { Value = value; }
        public TimeSpan Value { get; set; }

        public static implicit operator TimeSpan(Duration d) => d?.Value ?? TimeSpan.Zero;
        public static implicit operator Duration(TimeSpan t) => new Duration(t);

        /// <summary>RFC 5545 text: "-PT15M", "P1D", "PT0S".</summary>
        public override string ToString() => Format(Value);

        public static string Format(TimeSpan t)
        {
            var sb = new StringBuilder(t < TimeSpan.Zero ? "-P" : "P");
            if (t < TimeSpan.Zero) t = t.Negate();
            if (t == TimeSpan.Zero) return "PT0S";
            if (t.Days > 0 && t.Days % 7 == 0 && t.Ticks % TimeSpan.TicksPerDay == 0) return sb.Append(t.Days / 7).Append('W').ToString();
            if (t.Days > 0) sb.Append(t.Days).Append('D');
            if (t.Hours + t.Minutes + t.Seconds > 0)
            {
                sb.Append('T');
                if (t.Hours > 0) sb.Append(t.Hours).Append('H');
                if (t.Minutes > 0) sb.Append(t.Minutes).Append('M');
                if (t.Seconds > 0) sb.Append(t.Seconds).Append('S');
            }
            return sb.ToString();
        }

        /// <summary>Reads "[+|-]P[nW][nD][T[nH][nM][nS]]"; null when the text is no duration.</summary>
        public static Duration Parse(string s)
        {
            s = (s ?? "").Trim().ToUpperInvariant();
            int i = 0; bool neg = false;
            if (i < s.Length && (s[i] == '+' || s[i] == '-')) neg = s[i++] == '-';
            if (i >= s.Length || s[i++] != 'P') return null;
            long ticks = 0; bool time = false; int num = -1;
            for (; i < s.Length; i++)
            {
                char c = s[i];
                if (char.IsDigit(c)) { num = (num < 0 ? 0 : num * 10) + (c - '0'); continue; }
                if (c == 'T') { time = true; continue; }
                if (num < 0) return null;
                switch (c)
                {
                    case 'W': ticks += num * TimeSpan.TicksPerDay * 7; break;
                    case 'D': ticks += num * TimeSpan.TicksPerDay; break;
                    case 'H': ticks += num * TimeSpan.TicksPerHour; break;
                    case 'M': ticks += num * (time ? TimeSpan.TicksPerMinute : TimeSpan.TicksPerDay * 30); break;
                    case 'S': ticks += num * TimeSpan.TicksPerSecond; break;
                    default: return null;
                }
                num = -1;
            }
            return new Duration(new TimeSpan(neg ? -ticks : ticks));
        }
    }

    /// <summary>A text value (SUMMARY, DESCRIPTION, LOCATION, UID...).</summary>
    public class Text
    {
        public Text(string value) { Value = value; }
        public string Value { get; set; }
        /// <summary>Parameters read with the property (e.g. ";LANGUAGE=zh"), written back.</summary>
        public string Parameters { get; set; } = "";
        public override string ToString() => Value;
        public static implicit operator string(Text t) => t?.Value;
        public static implicit operator Text(string s) => s == null ? null : new Text(s);

        public static string Escape(string s) =>
            (s ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");

        public static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 'n' || c == 'N' ? '\n' : c);
            }
            return sb.ToString();
        }

        /// <summary>Splits at commas that are not escaped, then unescapes each part.</summary>
        internal static List<string> SplitList(string s)
        {
            var r = new List<string>(); int start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\') i++;
                else if (s[i] == ',') { r.Add(Unescape(s.Substring(start, i - start))); start = i + 1; }
            }
            r.Add(Unescape(s.Substring(start)));
            return r;
        }
    }

    /// <summary>The values of one CATEGORIES line.</summary>
    public class TextCollection
    {
        public TextCollection() { }
        public TextCollection(string value) { Values.Add(new Text(value)); }
        public List<Text> Values { get; set; } = new List<Text>();
        public string Parameters { get; set; } = "";
    }

    /// <summary>An alarm trigger: a Duration relative to the start (or end), or an absolute DateTime.</summary>
    public class Trigger
    {
        public Trigger() { }
        public Trigger(TimeSpan offset) { Duration = offset; }
        public Duration Duration { get; set; }
        public iCalDateTime DateTime { get; set; }
        /// <summary>"START" (default) or "END".</summary>
        public string Related { get; set; } = "START";
    }

    public class TZID
    {
        public TZID(string id) { ID = id; }
        public string ID { get; set; }
        public override string ToString() => ID;
    }
}

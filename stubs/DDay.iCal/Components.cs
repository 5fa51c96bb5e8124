// Stand-in replacement of the DDay.iCal library: the calendar components (VCALENDAR, VEVENT, VTODO, VALARM,
// VTIMEZONE with STANDARD/DAYLIGHT) and their properties. Own code written from the program's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;

namespace DDay.iCal.Components
{
    /// <summary>A property this library does not type (X-..., IsSoundReminder, DCETAG, WISGUID...), kept as read.</summary>
    public class Property
    {
        public Property(string name, string value) { Name = name; Value = value; }
        /// <summary>Creates the property and adds it to parent.Properties.</summary>
        public Property(iCalObject parent, string name, string value) : this(name, value) { parent?.Properties.Add(this); }
        public string Name { get; set; }
        /// <summary>The value text as it stands in the file.</summary>
        public string Value { get; set; }
        /// <summary>Parameter text as read, e.g. ";CN=Name".</summary>
        public string Parameters { get; set; } = "";
    }

    /// <summary>The untyped properties of a component, looked up by name (without case).</summary>
    public class PropertyList : List<Property>
    {
        public bool ContainsKey(string name) => this[name] != null;
        public Property this[string name] => this.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>Base of every calendar object.</summary>
    public class iCalObject
    {
        public iCalObject(string name) { Name = name; }
        public string Name { get; set; }
        public iCalObject Parent { get; set; }
        /// <summary>Sub-components this library does not type (kept and written back).</summary>
        public List<iCalObject> Children { get; } = new List<iCalObject>();
        public PropertyList Properties { get; } = new PropertyList();

        /// <summary>The calendar this object belongs to; null when detached.</summary>
        public iCalendar iCalendar
        {
            get { for (var o = this; o != null; o = o.Parent) if (o is iCalendar c) return c; return null; }
        }

        public virtual void AddChild(iCalObject child) { child.Parent = this; Children.Add(child); }
        public virtual void RemoveChild(iCalObject child) { if (Children.Remove(child)) child.Parent = null; }

        /// <summary>A deep copy of the same type; it keeps the parent link (for time zones) but is not in the parent's lists.</summary>
        public virtual iCalObject Copy()
        {
            var cal = IcsReader.Parse(IcsWriter.Write(this));
            var copy = cal.AllComponents().FirstOrDefault(c => c.GetType() == GetType() && c.Name == Name) ?? new iCalObject(Name);
            copy.Parent = Parent;
            return copy;
        }

        /// <summary>Makes this object the owner (the TZID resolver) of a value that has none.</summary>
        internal iCalDateTime Own(iCalDateTime d) { if (d != null && d.Owner == null) d.Owner = this; return d; }

        /// <summary>Takes one content line; false leaves it to Properties.</summary>
        internal virtual bool ReadProperty(ContentLine l) => false;
        internal virtual void WriteProperties(IcsWriter w) { }
    }

    public class ComponentBase : iCalObject
    {
        public ComponentBase(string name) : base(name) { }
    }

    /// <summary>Base of Event and Todo: identity and texts.</summary>
    public class UniqueComponent : ComponentBase
    {
        public UniqueComponent(string name) : base(name) { }
        public Text UID { get; set; }
        public Text Summary { get; set; }
        public Text Description { get; set; }
        public TextCollection[] Categories { get; set; }
        public iCalDateTime DTStamp { get => Own(dtstamp); set => dtstamp = value; }
        public iCalDateTime Created { get => Own(created); set => created = value; }
        public iCalDateTime Last_Modified { get => Own(lastModified); set => lastModified = value; }
        iCalDateTime dtstamp, created, lastModified;

        public void AddCategory(string name)
        {
            var tc = new TextCollection(name);
            Categories = Categories == null ? new[] { tc } : Categories.Concat(new[] { tc }).ToArray();
        }

        internal override bool ReadProperty(ContentLine l)
        {
            switch (l.Name)
            {
                case "UID": UID = l.AsText(); return true;
                case "SUMMARY": Summary = l.AsText(); return true;
                case "DESCRIPTION": Description = l.AsText(); return true;
                case "CATEGORIES":
                    var tc = new TextCollection { Parameters = l.RawParams };
                    tc.Values.AddRange(Text.SplitList(l.Value).Select(s => new Text(s)));
                    Categories = (Categories ?? new TextCollection[0]).Concat(new[] { tc }).ToArray();
                    return true;
                case "DTSTAMP": return (dtstamp = l.AsDate(this)) != null;
                case "CREATED": return (created = l.AsDate(this)) != null;
                case "LAST-MODIFIED": return (lastModified = l.AsDate(this)) != null;
            }
            return false;
        }

        internal override void WriteProperties(IcsWriter w)
        {
            w.Text("UID", UID);
            w.Stamp("DTSTAMP", dtstamp);
            w.Stamp("CREATED", created);
            w.Stamp("LAST-MODIFIED", lastModified);
            w.Text("SUMMARY", Summary);
            w.Text("DESCRIPTION", Description);
            if (Categories != null)
                foreach (var tc in Categories.Where(c => c?.Values != null && c.Values.Count > 0))
                    w.Line("CATEGORIES" + tc.Parameters, string.Join(",", tc.Values.Select(t => Text.Escape(t?.Value))));
        }
    }

    /// <summary>Base of Event and Todo: start, recurrence, exceptions, alarms, occurrences.</summary>
    public class RecurringComponent : UniqueComponent
    {
        public RecurringComponent(string name) : base(name) { }
        iCalDateTime dtstart, recurrenceId;
        List<Alarm> alarms;

        public iCalDateTime DTStart { get => Own(dtstart); set => dtstart = value; }
        public iCalDateTime Start { get => DTStart; set => DTStart = value; }
        public iCalDateTime RecurrenceID { get => Own(recurrenceId); set => recurrenceId = value; }
        /// <summary>Null when there is no RRULE.</summary>
        public RecurrencePattern[] RRule { get; set; }
        /// <summary>Null when there is no EXDATE.</summary>
        public RecurrenceDates[] ExDate { get; set; }
        /// <summary>Never null when read (an empty list when there is no VALARM).</summary>
        public List<Alarm> Alarms { get => alarms ?? (alarms = new List<Alarm>()); set => alarms = value; }

        public void AddAlarm(Alarm a) => AddChild(a);

        public void AddSingleException(iCalDateTime dt)
        {
            var rd = new RecurrenceDates();
            rd.Add(dt);
            ExDate = (ExDate ?? new RecurrenceDates[0]).Concat(new[] { rd }).ToArray();
        }

        public override void AddChild(iCalObject child)
        {
            if (child is Alarm a) { a.Parent = this; Alarms.Add(a); }
            else base.AddChild(child);
        }

        public override void RemoveChild(iCalObject child)
        {
            if (child is Alarm a) { if (alarms != null && alarms.Remove(a)) a.Parent = null; }
            else base.RemoveChild(child);
        }

        /// <summary>Length of each occurrence.</summary>
        protected virtual TimeSpan OccurrenceLength() => TimeSpan.Zero;

        internal static TimeSpan Between(iCalDateTime start, iCalDateTime end) =>
            start.IsUniversalTime == end.IsUniversalTime && start.HasTime == end.HasTime && string.Equals(start.TZID, end.TZID, StringComparison.OrdinalIgnoreCase)
                ? end.Value - start.Value : end.UTC - start.UTC;

        /// <summary>Occurrences (DTSTART + RRULE minus EXDATE) starting in [start, end], both inclusive, sorted by start.
        /// A null bound is open.</summary>
        public List<Occurrence> GetOccurrences(iCalDateTime start, iCalDateTime end)
        {
            var list = new List<Occurrence>();
            var first = DTStart;
            if (first == null) return list;
            DateTime from = start?.UTC ?? DateTime.MinValue, to = end?.UTC ?? DateTime.MaxValue;
            var len = OccurrenceLength();
            // This stub expands only the first RRULE and reads no RDATE or EXRULE, whereas
            // DDay.iCal evaluates every RRULE together with RDATE and EXRULE when it computes
            // occurrences.
            var rule = RRule != null && RRule.Length > 0 ? RRule[0] : null;
            var ex = (ExDate ?? new RecurrenceDates[0]).Where(r => r != null).SelectMany(r => r.Items).Where(d => d != null).ToList();
            foreach (var wall in Recurrence.Expand(first.Value, rule, first.ToUtc, to, first.HasTime))
            {
                var s = first.CopyWith(wall);
                var u = s.UTC;
                if (u < from || u > to) continue;
                if (ex.Any(d => Own(d).HasTime ? d.UTC == u : d.Value.Date == wall.Date)) continue;
                list.Add(new Occurrence(this, new Period(s, first.CopyWith(wall + len))));
            }
            return list.OrderBy(o => o.Period.StartTime.UTC).ToList();
        }

        internal override bool ReadProperty(ContentLine l)
        {
            switch (l.Name)
            {
                case "DTSTART": return (dtstart = l.AsDate(this)) != null;
                case "RECURRENCE-ID": return (recurrenceId = l.AsDate(this)) != null;
                case "RRULE":
                    var rp = new RecurrencePattern(l.Value);
                    if (rp.Until != null) rp.Until.Owner = this;
                    RRule = (RRule ?? new RecurrencePattern[0]).Concat(new[] { rp }).ToArray();
                    return true;
                case "EXDATE":
                    var rd = new RecurrenceDates();
                    foreach (var v in l.Value.Split(','))
                    {
                        var d = iCalDateTime.Parse(v, l.Param("TZID"), this);
                        if (d == null) return false;
                        if (l.Param("VALUE")?.ToUpperInvariant() == "DATE") d.HasTime = false;
                        rd.Add(d);
                    }
                    ExDate = (ExDate ?? new RecurrenceDates[0]).Concat(new[] { rd }).ToArray();
                    return true;
            }
            return base.ReadProperty(l);
        }

        internal override void WriteProperties(IcsWriter w)
        {
            base.WriteProperties(w);
            w.Date("DTSTART", dtstart);
            w.Date("RECURRENCE-ID", recurrenceId);
        }

        /// <summary>RRULE and EXDATE lines, written after the kind-specific properties.</summary>
        internal void WriteRecurrence(IcsWriter w)
        {
            if (RRule != null) foreach (var r in RRule.Where(r => r != null)) w.Line("RRULE", r.ToString());
            if (ExDate != null)
                foreach (var rd in ExDate.Where(r => r != null))
                    foreach (var g in rd.Items.Where(d => d != null).GroupBy(d => d.FrameParams))
                        w.Line("EXDATE" + g.Key, string.Join(",", g));
        }
    }

    public class Event : RecurringComponent
    {
        public Event() : base("VEVENT") { }
        iCalDateTime dtend;
        public iCalDateTime DTEnd { get => Own(dtend); set => dtend = value; }
        public Duration Duration { get; set; }
        public Text Location { get; set; }

        /// <summary>DTSTART is a DATE; setting it makes DTSTART/DTEND dates (true) or date-times (false).</summary>
        public bool IsAllDay
        {
            get => DTStart != null && !DTStart.HasTime;
            set { if (DTStart != null) DTStart.HasTime = !value; if (DTEnd != null) DTEnd.HasTime = !value; }
        }

        /// <summary>False for a cancelled event.</summary>
        public bool IsActive() => !string.Equals(Properties["STATUS"]?.Value?.Trim(), "CANCELLED", StringComparison.OrdinalIgnoreCase);

        protected override TimeSpan OccurrenceLength()
        {
            if (DTEnd != null && DTStart != null) return Between(DTStart, DTEnd);
            if (Duration != null) return Duration.Value;
            return IsAllDay ? TimeSpan.FromDays(1) : TimeSpan.Zero;
        }

        internal override bool ReadProperty(ContentLine l)
        {
            switch (l.Name)
            {
                case "DTEND": return (dtend = l.AsDate(this)) != null;
                case "DURATION": return (Duration = Duration.Parse(l.Value)) != null;
                case "LOCATION": Location = l.AsText(); return true;
            }
            return base.ReadProperty(l);
        }

        internal override void WriteProperties(IcsWriter w)
        {
            base.WriteProperties(w);
            if (dtend != null) w.Date("DTEND", dtend);
            else if (Duration != null) w.Line("DURATION", Duration.ToString());
            w.Text("LOCATION", Location);
            WriteRecurrence(w);
        }
    }

    public class Todo : RecurringComponent
    {
        public Todo() : base("VTODO") { }
        iCalDateTime due;
        public iCalDateTime Due { get => Own(due); set => due = value; }
        /// <summary>None when there is no STATUS.</summary>
        public TodoStatus Status { get; set; }
        /// <summary>1 (highest) to 9; 0 = undefined.</summary>
        public int Priority { get; set; }

        internal override bool ReadProperty(ContentLine l)
        {
            switch (l.Name)
            {
                case "DUE": return (due = l.AsDate(this)) != null;
                case "PRIORITY": if (!int.TryParse(l.Value.Trim(), out var p)) return false; Priority = p; return true;
                case "STATUS":
                    var s = l.Value.Trim().Replace("-", "");
                    if (!Enum.TryParse(s, true, out TodoStatus st) || st == TodoStatus.None) return false;
                    Status = st; return true;
            }
            return base.ReadProperty(l);
        }

        internal override void WriteProperties(IcsWriter w)
        {
            base.WriteProperties(w);
            w.Date("DUE", due);
            if (Status != TodoStatus.None)
                w.Line("STATUS", Status == TodoStatus.NeedsAction ? "NEEDS-ACTION" : Status == TodoStatus.InProcess ? "IN-PROCESS" : Status.ToString().ToUpperInvariant());
            if (Priority > 0) w.Line("PRIORITY", Priority.ToString());
            WriteRecurrence(w);
        }
    }

    public class Alarm : ComponentBase
    {
        public Alarm() : base("VALARM") { }
        public Trigger Trigger { get; set; }
        public Text Summary { get; set; }

        internal override bool ReadProperty(ContentLine l)
        {
            switch (l.Name)
            {
                case "SUMMARY": Summary = l.AsText(); return true;
                case "TRIGGER":
                    var t = new Trigger { Related = l.Param("RELATED")?.ToUpperInvariant() ?? "START" };
                    if (l.Param("VALUE")?.ToUpperInvariant() == "DATE-TIME" || !l.Value.Trim().TrimStart('+', '-').StartsWith("P", StringComparison.OrdinalIgnoreCase))
                        t.DateTime = iCalDateTime.Parse(l.Value, l.Param("TZID"), this);
                    else t.Duration = Duration.Parse(l.Value);
                    if (t.DateTime == null && t.Duration == null) return false;
                    Trigger = t; return true;
            }
            return false;
        }

        internal override void WriteProperties(IcsWriter w)
        {
            if (!Properties.ContainsKey("ACTION")) w.Line("ACTION", "DISPLAY");
            if (Trigger?.Duration != null)
                w.Line("TRIGGER" + (Trigger.Related == "END" ? ";RELATED=END" : ""), Trigger.Duration.ToString());
            else if (Trigger?.DateTime != null) w.Stamp("TRIGGER;VALUE=DATE-TIME", Own(Trigger.DateTime));
            w.Text("SUMMARY", Summary);
            if (!Properties.ContainsKey("DESCRIPTION")) w.Text("DESCRIPTION", Summary ?? new Text("Reminder"));
        }
    }

    /// <summary>One occurrence of an event or to-do.</summary>
    public class Occurrence
    {
        public Occurrence() { }
        public Occurrence(RecurringComponent component, Period period) { Component = component; Period = period; }
        public RecurringComponent Component { get; set; }
        public Period Period { get; set; }
    }

    /// <summary>A VTIMEZONE.</summary>
    public class iCalTimeZone : ComponentBase
    {
        public iCalTimeZone() : base("VTIMEZONE") { }
        public TZID TZID { get; set; }
        /// <summary>The STANDARD and DAYLIGHT parts.</summary>
        public List<iCalTimeZoneInfo> TimeZoneInfos { get; } = new List<iCalTimeZoneInfo>();
        List<KeyValuePair<DateTime, iCalTimeZoneInfo>> onsets;

        public override void AddChild(iCalObject child)
        {
            if (child is iCalTimeZoneInfo i) { i.Parent = this; TimeZoneInfos.Add(i); onsets = null; }
            else base.AddChild(child);
        }

        /// <summary>UTC offset in force at a wall clock time of this zone.</summary>
        public TimeSpan GetOffset(DateTime wall)
        {
            var list = onsets;
            if (list == null)
            {
                list = new List<KeyValuePair<DateTime, iCalTimeZoneInfo>>();
                var limit = new DateTime(2200, 1, 1);
                foreach (var info in TimeZoneInfos.Where(i => i.DTStart != null))
                    foreach (var d in Recurrence.Expand(info.DTStart.Value, info.RRule, x => x, limit, true).Take(2000))
                        list.Add(new KeyValuePair<DateTime, iCalTimeZoneInfo>(d, info));
                list.Sort((a, b) => a.Key.CompareTo(b.Key));
                onsets = list;
            }
            if (list.Count == 0) return TimeZoneInfos.Count > 0 ? TimeZoneInfos[0].OffsetTo : TimeSpan.Zero;
            if (wall < list[0].Key) return list[0].Value.OffsetFrom;
            int lo = 0, hi = list.Count - 1;
            while (lo < hi) { int mid = (lo + hi + 1) / 2; if (list[mid].Key <= wall) lo = mid; else hi = mid - 1; }
            return list[lo].Value.OffsetTo;
        }

        internal override bool ReadProperty(ContentLine l)
        {
            if (l.Name != "TZID") return false;
            TZID = new TZID(l.Value.Trim());
            return true;
        }

        internal override void WriteProperties(IcsWriter w) { if (TZID?.ID != null) w.Line("TZID", TZID.ID); }
    }

    /// <summary>A STANDARD or DAYLIGHT part of a VTIMEZONE.</summary>
    public class iCalTimeZoneInfo : ComponentBase
    {
        public iCalTimeZoneInfo(string name) : base(name) { }
        /// <summary>Onset, a floating local date-time.</summary>
        public iCalDateTime DTStart { get; set; }
        public TimeSpan OffsetFrom { get; set; }
        public TimeSpan OffsetTo { get; set; }
        public RecurrencePattern RRule { get; set; }

        internal static TimeSpan? ParseOffset(string s)
        {
            s = s.Trim();
            if (s.Length < 5 || (s[0] != '+' && s[0] != '-')) return null;
            if (!int.TryParse(s.Substring(1, 2), out var h) || !int.TryParse(s.Substring(3, 2), out var m)) return null;
            int sec = s.Length >= 7 && int.TryParse(s.Substring(5, 2), out var x) ? x : 0;
            var t = new TimeSpan(h, m, sec);
            return s[0] == '-' ? t.Negate() : t;
        }

        internal static string FormatOffset(TimeSpan t) =>
            (t < TimeSpan.Zero ? "-" : "+") + t.Duration().ToString("hhmm") + (t.Seconds != 0 ? t.Duration().ToString("ss") : "");

        internal override bool ReadProperty(ContentLine l)
        {
            switch (l.Name)
            {
                case "DTSTART":
                    DTStart = iCalDateTime.Parse(l.Value, null, this);
                    if (DTStart != null) { DTStart.IsUniversalTime = false; DTStart.HasTime = true; }
                    return DTStart != null;
                case "TZOFFSETFROM": var f = ParseOffset(l.Value); if (f == null) return false; OffsetFrom = f.Value; return true;
                case "TZOFFSETTO": var t = ParseOffset(l.Value); if (t == null) return false; OffsetTo = t.Value; return true;
                case "RRULE": RRule = new RecurrencePattern(l.Value); return true;
            }
            return false;
        }

        internal override void WriteProperties(IcsWriter w)
        {
            w.Date("DTSTART", DTStart);
            w.Line("TZOFFSETFROM", FormatOffset(OffsetFrom));
            w.Line("TZOFFSETTO", FormatOffset(OffsetTo));
            if (RRule != null) w.Line("RRULE", RRule.ToString());
        }
    }
}

namespace DDay.iCal
{
    /// <summary>A VCALENDAR.</summary>
    public class iCalendar : iCalObject
    {
        public iCalendar() : base("VCALENDAR") { }
        public List<iCalTimeZone> TimeZones { get; set; } = new List<iCalTimeZone>();
        public List<Event> Events { get; } = new List<Event>();
        public List<Todo> Todos { get; } = new List<Todo>();

        /// <summary>Parses the first VCALENDAR of the text (CRLF or LF lines, folded or not).</summary>
        public static iCalendar LoadFromString(string text) => IcsReader.Parse(text);

        /// <summary>The whole calendar as iCalendar text (CRLF, folded).</summary>
        public string SerializeToString() => IcsWriter.Write(this);

        /// <summary>The VTIMEZONE with this TZID, compared without case; null when absent.</summary>
        public iCalTimeZone FindTimeZone(string tzid) =>
            TimeZones?.FirstOrDefault(z => string.Equals(z?.TZID?.ID, tzid, StringComparison.OrdinalIgnoreCase));

        /// <summary>Every component at any depth.</summary>
        internal IEnumerable<iCalObject> AllComponents()
        {
            var stack = new Stack<iCalObject>(Kids(this).Reverse());
            while (stack.Count > 0)
            {
                var o = stack.Pop();
                yield return o;
                foreach (var k in Kids(o).Reverse()) stack.Push(k);
            }
        }

        internal static IEnumerable<iCalObject> Kids(iCalObject o)
        {
            IEnumerable<iCalObject> r = o.Children;
            if (o is iCalendar c) r = (c.TimeZones ?? new List<iCalTimeZone>()).Cast<iCalObject>().Concat(c.Events).Concat(c.Todos).Concat(r);
            if (o is RecurringComponent rc) r = rc.Alarms.Cast<iCalObject>().Concat(r);
            if (o is iCalTimeZone z) r = z.TimeZoneInfos.Cast<iCalObject>().Concat(r);
            return r;
        }

        public override void AddChild(iCalObject child)
        {
            child.Parent = this;
            if (child is iCalTimeZone z) (TimeZones ?? (TimeZones = new List<iCalTimeZone>())).Add(z);
            else if (child is Event e) Events.Add(e);
            else if (child is Todo t) Todos.Add(t);
            else Children.Add(child);
        }

        public override void RemoveChild(iCalObject child)
        {
            bool removed = child is iCalTimeZone z ? TimeZones != null && TimeZones.Remove(z)
                : child is Event e ? Events.Remove(e) : child is Todo t ? Todos.Remove(t) : Children.Remove(child);
            if (removed) child.Parent = null;
        }

        internal override void WriteProperties(IcsWriter w)
        {
            if (!Properties.ContainsKey("VERSION")) w.Line("VERSION", "2.0");
            if (!Properties.ContainsKey("PRODID")) w.Line("PRODID", "-//DesktopiCalendar//NONSGML DDay.iCal stand-in//EN");
        }
    }

    public class iCalendarCollection : List<iCalendar> { }
}

// Stand-in replacement of the DDay.iCal library: reading and writing iCalendar text (content lines, unfolding
// and folding, parameters, escaping, CRLF) and the component serializers. Own code written from the program's calls.
using System;
using System.Collections.Generic;
using System.Text;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;

namespace DDay.iCal
{
    /// <summary>One unfolded content line: NAME;PARAMS:VALUE.</summary>
    internal class ContentLine
    {
        public string RawName, Name, RawParams = "", Value = "";
        public List<KeyValuePair<string, string>> Params = new List<KeyValuePair<string, string>>();

        public string Param(string name)
        {
            foreach (var p in Params) if (p.Key == name) return p.Value;
            return null;
        }

        public Text AsText() => new Text(Text.Unescape(Value)) { Parameters = RawParams };

        /// <summary>The value as a date or date-time (TZID and VALUE=DATE honoured); null when it is none.</summary>
        public iCalDateTime AsDate(iCalObject owner)
        {
            var d = iCalDateTime.Parse(Value, Param("TZID"), owner);
            if (d != null && Param("VALUE")?.ToUpperInvariant() == "DATE") { d.HasTime = false; d.TZID = null; d.IsUniversalTime = false; }
            return d;
        }

        public static ContentLine Parse(string line)
        {
            int i = 0;
            while (i < line.Length && line[i] != ';' && line[i] != ':') i++;
            if (i >= line.Length || i == 0) return null;
            var cl = new ContentLine { RawName = line.Substring(0, i).Trim() };
            cl.Name = cl.RawName.ToUpperInvariant();
            int pstart = i;
            while (i < line.Length && line[i] == ';')
            {
                int ns = ++i;
                while (i < line.Length && line[i] != '=' && line[i] != ';' && line[i] != ':') i++;
                string name = line.Substring(ns, i - ns).Trim().ToUpperInvariant();
                var val = new StringBuilder();
                if (i < line.Length && line[i] == '=')
                {
                    bool quoted = false;
                    for (i++; i < line.Length && (quoted || (line[i] != ';' && line[i] != ':')); i++)
                        if (line[i] == '"') quoted = !quoted; else val.Append(line[i]);
                }
                cl.Params.Add(new KeyValuePair<string, string>(name, val.ToString()));
            }
            if (i >= line.Length || line[i] != ':') return null;
            cl.RawParams = line.Substring(pstart, i - pstart);
            cl.Value = line.Substring(i + 1);
            return cl;
        }
    }

    internal static class IcsReader
    {
        /// <summary>Unfolds the text (CRLF, LF or CR lines) into content lines.</summary>
        static List<string> Unfold(string text)
        {
            var lines = new List<string>();
            foreach (var raw in (text ?? "").TrimStart('\uFEFF').Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                if (raw.Length > 0 && (raw[0] == ' ' || raw[0] == '\t') && lines.Count > 0) lines[lines.Count - 1] += raw.Substring(1);
                else lines.Add(raw);
            }
            return lines;
        }

        static iCalObject Create(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "VEVENT": return new Event();
                case "VTODO": return new Todo();
                case "VALARM": return new Alarm();
                case "VTIMEZONE": return new iCalTimeZone();
                case "STANDARD": case "DAYLIGHT": return new iCalTimeZoneInfo(name.ToUpperInvariant());
                default: return new ComponentBase(name);
            }
        }

        /// <summary>Reads the VCALENDAR(s) of the text into one calendar; bare components are put in it too.</summary>
        public static iCalendar Parse(string text)
        {
            var cal = new iCalendar();
            var stack = new List<iCalObject>();
            foreach (var line in Unfold(text))
            {
                var l = line.Trim().Length == 0 ? null : ContentLine.Parse(line);
                if (l == null) continue;
                if (l.Name == "BEGIN" || l.Name == "END")
                {
                    string comp = l.Value.Trim();
                    if (l.Name == "END")
                    {
                        int at = stack.FindLastIndex(o => string.Equals(o.Name, comp, StringComparison.OrdinalIgnoreCase));
                        if (at >= 0) stack.RemoveRange(at, stack.Count - at);
                    }
                    else if (comp.Equals("VCALENDAR", StringComparison.OrdinalIgnoreCase)) { if (stack.Count == 0) stack.Add(cal); }
                    else
                    {
                        var c = Create(comp);
                        (stack.Count > 0 ? stack[stack.Count - 1] : cal).AddChild(c);
                        stack.Add(c);
                    }
                    continue;
                }
                if (stack.Count == 0) continue;
                var target = stack[stack.Count - 1];
                if (!target.ReadProperty(l)) target.Properties.Add(new Property(l.RawName, l.Value) { Parameters = l.RawParams });
            }
            return cal;
        }
    }

    internal class IcsWriter
    {
        readonly StringBuilder sb = new StringBuilder();

        public static string Write(iCalObject o)
        {
            var w = new IcsWriter();
            w.Component(o);
            return w.sb.ToString();
        }

        void Component(iCalObject o)
        {
            Line("BEGIN", o.Name);
            o.WriteProperties(this);
            foreach (var p in o.Properties)
                Line(p.Name + p.Parameters, (p.Value ?? "").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n"));
            foreach (var k in iCalendar.Kids(o)) Component(k);
            Line("END", o.Name);
        }

        public void Text(string name, Text t) { if (t?.Value != null) Line(name + t.Parameters, DataTypes.Text.Escape(t.Value)); }
        public void Date(string name, iCalDateTime d) { if (d != null) Line(name + d.FrameParams, d.ToString()); }
        /// <summary>A UTC date-time (DTSTAMP, CREATED, LAST-MODIFIED, COMPLETED); nothing when unset.</summary>
        public void Stamp(string name, iCalDateTime d)
        {
            if (d != null && d.Value.Year > 1) Line(name, d.UTC.ToString("yyyyMMdd'T'HHmmss'Z'"));
        }

        /// <summary>Writes one content line, folded at 75 octets (UTF-8), ended by CRLF.</summary>
        public void Line(string nameAndParams, string value)
        {
            string line = nameAndParams + ":" + value;
            int bytes = 0, start = 0;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                int len = char.IsLowSurrogate(c) ? 0 : char.IsHighSurrogate(c) ? 4 : c < 0x80 ? 1 : c < 0x800 ? 2 : 3;
                if (len > 0 && bytes + len > 75) { sb.Append(line, start, i - start).Append("\r\n "); start = i; bytes = 1; }
                bytes += len;
            }
            sb.Append(line, start, line.Length - start).Append("\r\n");
        }
    }
}

namespace DDay.iCal.Serialization.iCalendar.Components
{
    /// <summary>Writes one component (with its sub-components) as iCalendar text ending in CRLF.</summary>
    public class ComponentBaseSerializer
    {
        readonly ComponentBase component;
        public ComponentBaseSerializer(ComponentBase component) { this.component = component; }
        public virtual string SerializeToString() => IcsWriter.Write(component);
    }

    /// <summary>Writes one VEVENT or VTODO block with its VALARMs and every property.</summary>
    public class UniqueComponentSerializer : ComponentBaseSerializer
    {
        public UniqueComponentSerializer(UniqueComponent component) : base(component) { }
    }
}

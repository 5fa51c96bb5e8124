using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using DDay.iCal;
using DDay.iCal.Components;
using DDay.iCal.Serialization.iCalendar.Components;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// A calendar of a CalDAV collection (CalendarInfo.CalendarID). The local .ics file holds the user's
    /// state; the "_bak" file beside it the server's state at the last sync.
    /// </summary>
    public class DavCalendar : BaseCalendar
    {
        /// <summary>
        /// With ical null the calendar is loaded from the local file at once; otherwise it is the calendar
        /// just fetched from the server.
        /// </summary>
        public DavCalendar(CalendarInfo info, iCalendar ical) : base(info, ical)
        {
        }

        /// <summary>
        /// Pushes the local changes since the last sync (unless read-only), fetches the collection again and
        /// writes it to both files.
        /// </summary>
        public override bool SyncWithRemote()
        {
            try
            {
                DateTime localWrite = File.GetLastWriteTime(info.LocalPath);
                if (!info.IsReadOnly && HasiCalObject && File.Exists(info.LocalPath))
                {
                    Push();
                }

                // A new server each time: GetCalendarICS appends "/" + collection to the path the others end with "/".
                iCalendar fetched = new CalDavServer(CalendarManager.Instance().UnionId).GetCalendarICS(info.CalendarID);
                AttachProperties(fetched);

                // An edit saved while syncing is kept; it is pushed at a later sync.
                if (File.GetLastWriteTime(info.LocalPath) != localWrite)
                {
                    return false;
                }
                ical = fetched;
                SaveToIcs();
                File.Copy(info.LocalPath, info.LocalPath + "_bak", true);
                info.UpdateTimeOnServer = DateTime.UtcNow;
                info.NeedSave = true;
                return true;
            }
            catch (Exception ex)
            {
                SysLog.AddLog("Sync calendar " + info.Name + ": " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Compares the local file with the "_bak" file, component by component (UID and RECURRENCE-ID), and
        /// sends each added, changed or deleted one. A change the server refuses is logged and dropped; no
        /// answer at all ends the sync.
        /// </summary>
        private void Push()
        {
            Dictionary<string, UniqueComponent> local = Components(info.LocalPath);
            Dictionary<string, UniqueComponent> bak = Components(info.LocalPath + "_bak");
            List<UniqueComponentModified> changes = new List<UniqueComponentModified>();
            foreach (KeyValuePair<string, UniqueComponent> kv in local)
            {
                UniqueComponent his;
                if (!bak.TryGetValue(kv.Key, out his))
                {
                    changes.Add(new UniqueComponentModified(null, kv.Value, OperateType.None));
                }
                else if (Text(his) != Text(kv.Value))
                {
                    changes.Add(new UniqueComponentModified(his, kv.Value, OperateType.None));
                }
            }
            foreach (KeyValuePair<string, UniqueComponent> kv in bak)
            {
                if (!local.ContainsKey(kv.Key))
                {
                    changes.Add(new UniqueComponentModified(kv.Value, null, OperateType.None));
                }
            }

            CalDavServer server = new CalDavServer(CalendarManager.Instance().UnionId);
            foreach (UniqueComponentModified change in changes)
            {
                try
                {
                    if (change.HisValue == null)
                    {
                        server.AddUniqueComponent(info.CalendarID, change.Value);
                    }
                    else if (change.Value == null)
                    {
                        server.DeleteUniqueComponent(info.CalendarID, change.HisValue.UID.Value);
                    }
                    else
                    {
                        server.ModifyUniqueComponent(info.CalendarID, change.Value);
                    }
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    SysLog.AddLog("Sync calendar " + info.Name + ", " + (change.Value ?? change.HisValue).UID + ": " + ex.Message);
                }
            }
        }

        private static Dictionary<string, UniqueComponent> Components(string path)
        {
            Dictionary<string, UniqueComponent> dict = new Dictionary<string, UniqueComponent>();
            if (!File.Exists(path))
            {
                return dict;
            }
            iCalendar cal = LoadFromString(File.ReadAllText(path, Encoding.UTF8));
            List<RecurringComponent> all = new List<RecurringComponent>(cal.Events);
            all.AddRange(cal.Todos);
            foreach (RecurringComponent c in all)
            {
                if (c.UID != null && !String.IsNullOrEmpty(c.UID.Value))
                {
                    dict[c.UID.Value + "|" + c.RecurrenceID] = c;
                }
            }
            return dict;
        }

        private static string Text(UniqueComponent c)
        {
            return new UniqueComponentSerializer(c).SerializeToString();
        }
    }
}

/*
 * Keeps a saved position for each window title in a lazily loaded singleton. XmlSerializer reads
 * it from, and writes it to, one file in the user data folder. Instance loads the file on first
 * use, GetWindow finds or registers entries, and Serialize writes the whole list back; all three
 * take the same lock. A missing or unreadable file gives an empty list, and a failed save is only
 * logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.Core
{
    /// <summary>
    /// Window positions, one entry per window title, kept in WindowPositions.xml in the per-user data folder.
    /// </summary>
    public class PositionManager
    {
        public class WindowPoint
        {
            public double X { get; set; }
            public double Y { get; set; }
        }

        public class WindowPos
        {
            public string Title { get; set; }
            public WindowPoint Coordinate { get; set; } = new WindowPoint();
        }

        private static readonly object sync = new object();
        private static PositionManager instance;

        /// <summary>
        /// Public with a setter so XmlSerializer can fill it on load; entries are matched by exact
        /// Title.
        /// </summary>
        public List<WindowPos> Windows { get; set; } = new List<WindowPos>();

        private static string FileName => Setting.UserDataPath + "WindowPositions.xml";

        public static PositionManager Instance
        {
            get
            {
                lock (sync)
                {
                    // Load runs inside the lock, so concurrent first callers all get one instance.
                    if (instance == null)
                        instance = Load();
                    return instance;
                }
            }
        }

        private static PositionManager Load()
        {
            try
            {
                // XmlSerializer builds the object through the implicit public parameterless
                // constructor.
                if (File.Exists(FileName))
                    using (FileStream stream = new FileStream(FileName, FileMode.Open, FileAccess.Read))
                        return (PositionManager)new XmlSerializer(typeof(PositionManager)).Deserialize(stream);
            }
            catch (Exception ex)
            {
                SysLog.AddLog("Load window positions: " + ex.Message);
            }
            return new PositionManager();
        }

        /// <summary>The entry stored under this title, or null.</summary>
        public WindowPos GetWindow(string title)
        {
            // Find returns the first match, so any later entry with the same title is never
            // returned.
            lock (sync)
                return Windows.Find(w => w.Title == title);
        }

        /// <summary>The entry stored under this title; else <paramref name="add"/> is registered under it and returned (null stays null).</summary>
        public WindowPos GetWindow(string title, WindowPos add)
        {
            lock (sync)
            {
                // The same thread re-enters the lock, so calling the one-argument overload here
                // cannot deadlock.
                WindowPos pos = GetWindow(title);
                if (pos != null || add == null)
                    return pos;
                // The caller's object itself becomes the stored entry, with its Title overwritten,
                // so later changes to its Coordinate are what Serialize saves.
                add.Title = title;
                Windows.Add(add);
                return add;
            }
        }

        public static void Serialize()
        {
            lock (sync)
            {
                try
                {
                    // The folder may not exist at the first save; CreateDirectory does nothing
                    // when it already does.
                    Directory.CreateDirectory(Setting.UserDataPath);
                    // FileMode.Create truncates an existing file. Instance is read under the lock
                    // already held here, which works because the lock is re-entrant.
                    using (FileStream stream = new FileStream(FileName, FileMode.Create))
                        new XmlSerializer(typeof(PositionManager)).Serialize(stream, Instance);
                }
                catch (Exception ex)
                {
                    SysLog.AddLog("Save window positions: " + ex.Message);
                }
            }
        }
    }
}

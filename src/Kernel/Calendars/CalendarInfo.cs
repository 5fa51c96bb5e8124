using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// One calendar of an account, saved in CalendarManager's state file. The loaded calendar
    /// (CalObject) and the run-time times are not saved.
    /// </summary>
    public class CalendarInfo
    {
        public string CalendarID { get; set; }
        public string Name { get; set; }
        public string CalendarType { get; set; }
        public string LocalPath { get; set; }
        public bool IsActive { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsSelected { get; set; }
        public bool AsDefault { get; set; }
        public string Url { get; set; }
        public string Icon { get; set; }
        public DateTime UpdateTimeOnServer { get; set; }
        public string AccessLevel { get; set; }

        [XmlIgnore]
        public Color Color { get; set; }

        /// <summary>
        /// The colour as #AARRGGBB, so that the alpha survives the state file.
        /// </summary>
        [XmlElement("Color")]
        public string ColorArgb
        {
            get { return "#" + Color.ToArgb().ToString("X8"); }
            set { Color = String.IsNullOrEmpty(value) ? Color.Empty : Color.FromArgb(int.Parse(value.TrimStart('#'), NumberStyles.HexNumber)); }
        }

        [XmlIgnore]
        public BaseCalendar CalObject { get; set; }

        [XmlIgnore]
        public DateTime LastModifyTime { get; set; }

        [XmlIgnore]
        public DateTime LastSyncTime { get; set; }

        [XmlIgnore]
        public bool NeedSave { get; set; }

        public bool CanCreateEvent { get { return !IsReadOnly; } }

        public bool CanCreateTodo { get { return !IsReadOnly; } }

        /// <summary>
        /// Deletes this calendar's value (prefix + file name) under HKCU\Software\bridanex\icalendar.
        /// </summary>
        public void RemoveCalenarInfoInReg(string prefix)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\bridanex\\icalendar", true))
                {
                    if (key != null && LocalPath != null)
                    {
                        key.DeleteValue(prefix + Path.GetFileName(LocalPath), false);
                    }
                }
            }
            catch (Exception ex)
            {
                SysLog.AddLog("Remove calendar registry value: " + ex.Message);
            }
        }
    }
}

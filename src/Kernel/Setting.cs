using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// The program's settings: one live object per process, read from Setting.xml in the per-user data
    /// folder (defaults when it is missing). The Store* methods change the live sections, then save.
    /// </summary>
    public class Setting
    {
        private static readonly object sync = new object();
        private static Setting instance;

        public static Setting Instance()
        {
            lock (sync)
            {
                if (instance == null)
                    instance = Load();
                return instance;
            }
        }

        /// <summary>Reads the settings file again into a new live object.</summary>
        internal static void Reload()
        {
            lock (sync)
                instance = Load();
        }

        private static Setting Load()
        {
            Directory.CreateDirectory(UserDataPath);
            if (File.Exists(SettingFile))
            {
                try
                {
                    using (FileStream stream = new FileStream(SettingFile, FileMode.Open, FileAccess.Read))
                        return (Setting)new XmlSerializer(typeof(Setting)).Deserialize(stream);
                }
                catch (Exception ex)
                {
                    SysLog.AddLog("Load settings: " + ex.Message);
                }
            }
            return new Setting();
        }

        private void Save()
        {
            lock (sync)
            {
                using (FileStream stream = new FileStream(SettingFile, FileMode.Create))
                    new XmlSerializer(typeof(Setting)).Serialize(stream, this);
            }
        }

        public GeneralSetting ObjGeneralSetting { get; set; } = new GeneralSetting();
        public AppearenceSetting ObjAppearenceSetting { get; set; } = new AppearenceSetting();
        public WeatherSetting ObjWeather { get; set; } = new WeatherSetting();
        public MottoConfig ObjMottoConfig { get; set; } = new MottoConfig();
        public AppointmentSetting ObjAppointment { get; set; } = new AppointmentSetting();
        public TodoTaskSetting ObjTodoTask { get; set; } = new TodoTaskSetting();

        /// <summary>Round robin over the default calendar colours.</summary>
        public int ColorIndex { get; set; }

        /// <summary>Writable per-user folder, ending in the separator.</summary>
        public static string UserDataPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DesktopiCalendar") + Path.DirectorySeparatorChar;

        private static string SettingFile => UserDataPath + "Setting.xml";

        // Read-only data shipped with the program; every folder ends in the separator.
        public string AppPath => AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        public string AppDataPath => AppPath;
        public string AppSkinRootPath => AppPath + "Skins" + Path.DirectorySeparatorChar;
        public string AppSkinPath => AppSkinRootPath + ObjAppearenceSetting.StyleName + Path.DirectorySeparatorChar;
        public string AppSkinFilename => AppSkinPath + "skin.xml";
        public string AppCalendarIcons => AppPath + "Icons" + Path.DirectorySeparatorChar;
        public string AppIconFile => AppPath + "Img" + Path.DirectorySeparatorChar + "icon.png";

        // Per-user data.
        public string AppCalendarFile => UserDataPath + "Calendars.xml";
        public string AppCalendarData => UserDataPath + "Data" + Path.DirectorySeparatorChar;

        /// <summary>A null section is left as it is. Storing the general section registers the program to start with
        /// Windows for this user (HKCU Run value "DesktopiCalendar") when RunAtStartup is set, and removes it when not.</summary>
        public void StoreSettings(GeneralSetting general, AppearenceSetting appearence, WeatherSetting weather,
            AppointmentSetting appointment, TodoTaskSetting todo, MottoConfig motto)
        {
            if (general != null) ObjGeneralSetting = general;
            if (appearence != null) ObjAppearenceSetting = appearence;
            if (weather != null) ObjWeather = weather;
            if (appointment != null) ObjAppointment = appointment;
            if (todo != null) ObjTodoTask = todo;
            if (motto != null) ObjMottoConfig = motto;
            Save();
            if (general != null)
                using (RegistryKey run = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                {
                    if (general.RunAtStartup) run.SetValue("DesktopiCalendar", "\"" + System.Windows.Forms.Application.ExecutablePath + "\"");
                    else run.DeleteValue("DesktopiCalendar", false);
                }
        }

        public void StoreDisplay(string key, bool value)
        {
            switch (key)
            {
                case "DisplayCalendar": ObjGeneralSetting.DisplayCalendar = value; break;
                case "DisplayAppointment": ObjGeneralSetting.DisplayEvent = value; break;
                case "DisplayTask": ObjGeneralSetting.DisplayTodo = value; break;
                case "DisplayWeather": ObjGeneralSetting.DisplayWeather = value; break;
                case "DisplayMotto": ObjGeneralSetting.DisplayMotto = value; break;
            }
            Save();
        }

        public void StoreLocation(string cityName, string cityId, string country)
        {
            ObjWeather.cityname = cityName;
            ObjWeather.cityid = cityId;
            ObjWeather.country = country;
            Save();
        }

        public void StoreCheckUpdate(bool checkUpdate)
        {
            ObjGeneralSetting.CheckUpdate = checkUpdate;
            Save();
        }
    }

    public class GeneralSetting
    {
        public bool SidebarMode { get; set; } = true;
        public bool DisplayCalendar { get; set; } = true;
        public bool DisplayEvent { get; set; } = true;
        public bool DisplayTodo { get; set; } = true;
        public bool DisplayWeather { get; set; } = true;
        public bool DisplayMotto { get; set; } = true;
        public bool AutoHide { get; set; }
        public bool CheckUpdate { get; set; }
        public bool HourlyTimeAnnouncement { get; set; }
        public string ReminderWav { get; set; } = "";
        /// <summary>0 Sunday, 1 Monday; agrees with IsStartFromSunday.</summary>
        public int FirstDayofWeek { get; set; } = 1;
        public bool IsStartFromSunday { get; set; }
        public bool RunAtStartup { get; set; }
        public bool ShowTraditional { get; set; }
        /// <summary>Minutes between calendar syncs.</summary>
        public int SyncGoogleInterval { get; set; } = 30;
        /// <summary>Base address of the QR sign-in service.</summary>
        public string ServiceUrl { get; set; } = "https://bridanex.cytetra.example";
        /// <summary>The update feed read at start when CheckUpdate is set.</summary>
        public string UpdateUrl { get; set; } = "http://www.update-host.example/files/version.xml";
    }

    public class AppearenceSetting
    {
        /// <summary>Skin folder name under Skins.</summary>
        public string StyleName { get; set; } = "Glass";
        public bool Sidebar { get; set; } = true;
        public bool Normal { get; set; }
        public bool SingleLine { get; set; }
        /// <summary>1-based screen number.</summary>
        public int Screen { get; set; } = 1;
        /// <summary>Opacity in percent, 0..100.</summary>
        public int Transparent { get; set; } = 100;
        public bool Movable { get; set; }
        public bool AntiAlias { get; set; } = true;
    }

    public class WeatherSetting
    {
        public string cityname { get; set; } = "";
        public string cityid { get; set; } = "";
        public string country { get; set; } = "";
        /// <summary>Hours between weather updates.</summary>
        public int hours { get; set; } = 3;
        /// <summary>Base address of the weather service.</summary>
        public string ServiceUrl { get; set; } = "https://weather.cytetra.example";
    }

    public class MottoConfig
    {
        public string Content { get; set; } = "天道酬勤";
    }

    public class AppointmentSetting
    {
        /// <summary>Day groups shown in the event panel.</summary>
        public int Maxday { get; set; } = 5;
    }

    public class TodoTaskSetting
    {
        public bool ShowTaskDone { get; set; } = true;
    }
}

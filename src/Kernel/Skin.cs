using System.IO;
using System.Xml.Serialization;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// A skin: the look of every panel, kept as skin.xml in the skin's folder (image names are
    /// relative to that folder, colours are "$AARRGGBB").
    /// </summary>
    public class Skin
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(Skin));
        /// <summary>The skin the windows draw with, shared until its file is stored again.</summary>
        private static Skin active;

        public SingleRowForm ObjSingleRowForm { get; set; } = new SingleRowForm();
        public CalendarForm ObjCalendarForm { get; set; } = new CalendarForm();
        public EventForm ObjEventForm { get; set; } = new EventForm();
        public TodoForm ObjTodoForm { get; set; } = new TodoForm();
        public WeatherForm ObjWetherForm { get; set; } = new WeatherForm();
        public MottoForm ObjMottoForm { get; set; } = new MottoForm();
        public GeneralForm ObjGeneralForm { get; set; } = new GeneralForm();

        /// <summary>The skin.xml this skin was read from and is stored to.</summary>
        [XmlIgnore]
        public string FileName { get; set; }

        /// <summary>The active skin of that file, read once and replaced by each store.</summary>
        public static Skin InitSkinObj(string file)
        {
            if (active == null || active.FileName != file)
                active = LoadSkin(file);
            return active;
        }

        /// <summary>A fresh copy read from the file.</summary>
        public static Skin LoadSkin(string file)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                Skin skin = (Skin)serializer.Deserialize(stream);
                skin.FileName = file;
                return skin;
            }
        }

        /// <summary>A fresh copy of another style, for the skin editor.</summary>
        public static Skin CreateNewSkinObj(string file)
        {
            return LoadSkin(file);
        }

        /// <summary>Writes the default skin to the file and returns it.</summary>
        public static Skin SetDefaultSkin(string file)
        {
            Skin skin = new Skin { FileName = file };
            skin.Save();
            return skin;
        }

        /// <summary>Replaces each section given (null keeps it), then writes the whole skin to its file.</summary>
        public void StoreSkinSettings(SingleRowForm singleRow, CalendarForm calendar, EventForm eventForm,
            WeatherForm weather, TodoForm todo, MottoForm motto, GeneralForm general)
        {
            ObjSingleRowForm = singleRow ?? ObjSingleRowForm;
            ObjCalendarForm = calendar ?? ObjCalendarForm;
            ObjEventForm = eventForm ?? ObjEventForm;
            ObjWetherForm = weather ?? ObjWetherForm;
            ObjTodoForm = todo ?? ObjTodoForm;
            ObjMottoForm = motto ?? ObjMottoForm;
            ObjGeneralForm = general ?? ObjGeneralForm;
            Save();
        }

        private void Save()
        {
            using (FileStream stream = File.Create(FileName))
                serializer.Serialize(stream, this);
            if (active != null && active.FileName == FileName)
                active = this;
        }
    }
}

using System.Drawing;

namespace DesktopiCalendar.Kernel
{
    /// <summary>The month calendar panel; its elements are nested here.</summary>
    public class CalendarForm
    {
        public class Day
        {
            public CFont Font { get; set; } = new CFont();
            public Point Offset { get; set; }
            public int Dayspace { get; set; }
            public int DayVerticalSpace { get; set; }
            /// <summary>
            /// Day colours are stored as strings and nothing in this class converts them, so a new
            /// colour must be in whatever form the drawing code passes to its converter.
            /// </summary>
            public string EventColor { get; set; } = "$FFFFD700";
            public string WeekendColor { get; set; } = "$FFFF8080";
        }

        public class WeekDay
        {
            public WeekDay() { }
            /// <summary>
            /// This lets the caller share a CFont instance with other elements; the parameterless
            /// constructor gives each WeekDay its own new CFont instead.
            /// </summary>
            public WeekDay(CFont font) { Font = font; }
            public CFont Font { get; set; } = new CFont();
            public bool UseShort { get; set; } = true;
        }

        public class WeekNumber
        {
            public CFont Font { get; set; } = new CFont();
            public Point Offset { get; set; }
            public bool Visible { get; set; }
        }

        public class Month
        {
            public CFont Font { get; set; } = new CFont(12);
            public Point Offset { get; set; }
        }

        public class Year
        {
            public CFont Font { get; set; } = new CFont(12);
            public Point Offset { get; set; }
        }

        public Day ObjDay { get; set; } = new Day();
        public WeekDay ObjWeekDay { get; set; } = new WeekDay();
        public WeekNumber ObjWeekNumber { get; set; } = new WeekNumber();
        public Month ObjMonth { get; set; } = new Month();
        public Year ObjYear { get; set; } = new Year();
        public Background ObjBackground { get; set; } = new Background();
        /// <summary>
        /// Each button gets its image file name here, and a skin only needs to override the ones it
        /// changes.
        /// </summary>
        public NpButton ObjPreBtn { get; set; } = new NpButton("pre.png");
        public NpButton ObjNxtBtn { get; set; } = new NpButton("next.png");
        public NpButton ObjMenuBtn { get; set; } = new NpButton("menu.png");
        public NpButton ObjCloseBtn { get; set; } = new NpButton("close.png");
        /// <summary>Image file marking today.</summary>
        public string TodayImg { get; set; } = "today.png";
    }

    /// <summary>The calendar shown as one row of days.</summary>
    public class SingleRowForm : CalendarForm
    {
        /// <summary>
        /// The base class's property initializers run before this body, so ObjBackground already
        /// exists and these assignments overwrite its default size with the single-row size.
        /// </summary>
        public SingleRowForm()
        {
            ObjBackground.Width = 900;
            ObjBackground.Height = 80;
        }
    }

    /// <summary>The event panel.</summary>
    public class EventForm
    {
        public Header ObjHeader { get; set; } = new Header();
        public Background ObjBackground { get; set; } = new Background();
        public TextStyle ObjEventList { get; set; } = new TextStyle();
        public TextStyle ObjEventDay { get; set; } = new TextStyle();
        public NpButton ObjAddBtn { get; set; } = new NpButton("add.png");
        public NpButton ObjMenuBtn { get; set; } = new NpButton("menu.png");
        public NpButton ObjCloseBtn { get; set; } = new NpButton("close.png");
    }

    /// <summary>The to-do panel: the event panel's parts plus page buttons with disabled images.</summary>
    public class TodoForm : EventForm
    {
        /// <summary>
        /// These buttons use the two-argument NpButton constructor, unlike the single-image buttons
        /// inherited from EventForm.
        /// </summary>
        public NpButton ObjPreBtn { get; set; } = new NpButton("pre.png", "pre.png");
        public NpButton ObjNxtBtn { get; set; } = new NpButton("next.png", "next.png");
    }

    /// <summary>The weather panel.</summary>
    public class WeatherForm
    {
        public Background ObjBackground { get; set; } = new Background();
        public int VerticalSpace { get; set; } = 2;
        public CFont Temperature { get; set; } = new CFont();
        public CFont TodayTemperature { get; set; } = new CFont(18);
        public CFont WeekdayName { get; set; } = new CFont();
        public CFont CityName { get; set; } = new CFont(12);
        /// <summary>
        /// The today icon size defaults to 64 by 64 whatever the panel background size is.
        /// </summary>
        public Size TodayWeatherSize { get; set; } = new Size(64, 64);
        public NpButton ObjMenuBtn { get; set; } = new NpButton("menu.png");
        public NpButton ObjCloseBtn { get; set; } = new NpButton("close.png");
    }

    /// <summary>The desktop motto window.</summary>
    public class MottoForm
    {
        public int Width { get; set; } = 300;
        public int Height { get; set; } = 60;
        public CFont Font { get; set; } = new CFont(14);
    }

    /// <summary>The sidebar: background and line colours, width.</summary>
    public class GeneralForm
    {
        public string Background { get; set; } = "$C0202020";
        public string Lines { get; set; } = "$FF606060";
        public int Width { get; set; } = 250;

        /// <summary>
        /// The colour is parsed again on every call, so a change to Background or Lines takes
        /// effect at the next call without any cache to reset.
        /// </summary>
        public Color BackgroundColor() { return ImageProcessing.TransformStringToColor(Background); }
        public Color LinesColor() { return ImageProcessing.TransformStringToColor(Lines); }
    }
}

using DesktopiCalendar.Kernel;

namespace DesktopiCalendar
{
    /// <summary>
    /// The desktop weather panel CalendarWindow opens: a WeatherUC drawn from the skin's weather form.
    /// </summary>
    public partial class WeatherWindow : PanelWindow
    {
        public WeatherWindow()
        {
            InitializeComponent();

            weatherUC.ShowCloseBtn = true;
            WeatherForm form = Skin.LoadSkin(skinPath + "skin.xml").ObjWetherForm;
            SetBackground(form.ObjBackground, weatherUC.mainBorder, weatherUC.mainGrid);
            SetButton(weatherUC.btnClose, form.ObjCloseBtn);
            SetButton(weatherUC.btnMenu, form.ObjMenuBtn);
            SetWindowLocation();
        }
    }
}

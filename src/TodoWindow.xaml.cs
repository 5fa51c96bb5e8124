using DesktopiCalendar.Kernel;

namespace DesktopiCalendar
{
    /// <summary>
    /// The desktop to-do panel CalendarWindow opens: a TodoUC drawn from the skin's to-do form.
    /// </summary>
    public partial class TodoWindow : PanelWindow
    {
        public TodoWindow()
        {
            InitializeComponent();

            todoUC.ShowCloseBtn = true;
            TodoForm form = Skin.LoadSkin(skinPath + "skin.xml").ObjTodoForm;
            SetBackground(form.ObjBackground, todoUC.mainBorder, todoUC.mainGrid);
            SetButton(todoUC.btnClose, form.ObjCloseBtn);
            SetButton(todoUC.btnMenu, form.ObjMenuBtn);
            SetButton(todoUC.btnAdd, form.ObjAddBtn);
            SetWindowLocation();
        }
    }
}

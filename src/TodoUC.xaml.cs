using DDay.iCal;
using DDay.iCal.Components;
using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.GUI;
using DesktopiCalendar.GUI.TaskbarNotifier;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Jalveren.BigCalendar.Forms;

namespace DesktopiCalendar
{
    /// <summary>
    /// TodoUC.xaml 的交互逻辑
    /// </summary>
    public partial class TodoUC : UserControl
    {
        /// <summary>
        /// Singleton sort settings, shared with the sort dialog; LoadTodos sorts only when one of
        /// its first three styles is set.
        /// </summary>
        private TodoSort todoSort = TodoSort.Instance();
        /// <summary>
        /// Static, so every instance shares it: filled by GetAlarmTodos in LoadTodos and scanned by
        /// NotifyTimer_Tick.
        /// </summary>
        static List<Todo> todoAlarmList = new List<Todo>();
        // The last minute NotifyTimer_Tick checked. Static like the list, so the minute is checked
        // once whichever instance ticks first.
        static DateTime checkedMinute;
        public bool ShowCloseBtn { get; set; }

        /// <summary>
        /// Deferred-deselect timer, started only from TreeViewItem_MouseLeave while the menu is
        /// open; its Tag holds the item to deselect.
        /// </summary>
        protected DispatcherTimer timer;
        /// <summary>
        /// Set on a right-button preview press and cleared when the context menu unloads; while
        /// true, leaving an item does not deselect it.
        /// </summary>
        protected bool menuOpened = false;


        private Notifiers notifiers;
        private DispatcherTimer notifyTimer;

        public TodoUC()
        {
            ShowCloseBtn = false;
            notifiers = new Notifiers();

            InitializeComponent();

            // Starts disabled and polls every 100 ms once started.
            timer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(100),
                IsEnabled = false
            };
            timer.Tick += delegate
            {
                // While the menu is still open the tick does nothing and the timer keeps running,
                // so the item is deselected within about 100 ms after the menu unloads.
                if ((timer.Tag is TreeViewItem) && !menuOpened)
                {
                    TreeViewItem item = timer.Tag as TreeViewItem;
                    item.IsSelected = false;

                    if (item.DataContext is CalendarTodo)
                    {
                        (item.DataContext as CalendarTodo).CkbVisibility = Visibility.Hidden;
                    }

                    timer.Stop();
                }
            };

            // Enabled at construction; each instance gets its own timer, but the static
            // checkedMinute lets only the first tick of a minute, from any instance, do the scan.
            notifyTimer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromSeconds(1),
                IsEnabled = true
            };
            notifyTimer.Tick += NotifyTimer_Tick;
            XEventHandler.ComponentChanged += delegate
            {
                // Invoke runs Refresh on the control's dispatcher thread, and the IsLoaded check
                // skips controls that are not loaded.
                this.Dispatcher.Invoke(() =>
                {
                    if (this.IsLoaded)
                    {
                        Refresh();
                    }
                });
            };
        }

        private void NotifyTimer_Tick(object sender, EventArgs e)
        {
            // Clock time with seconds cut to zero, e.g. 09:30:42 becomes 09:30:00.
            DateTime currentMinute = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
            // The timer ticks every second but acts only on the first tick of each minute, so each
            // alarm minute is matched once, even when no tick falls on second zero.
            if (currentMinute == checkedMinute)
            {
                return;
            }
            checkedMinute = currentMinute;

            if (todoAlarmList.Count == 0)
            {
                return;
            }

            foreach (var todo in todoAlarmList)
            {
                if ((todo.Alarms != null) && todo.Alarms.Count > 0)
                {
                    try
                    {
                        DateTime dt = todo.Alarms[0].Trigger.DateTime.UTC.ToLocalTime();

                        // Cuts the seconds so the alarm compares at minute level: a trigger at
                        // 09:30:45 local becomes 09:30:00 and matches currentMinute 09:30:00.
                        DateTime alarmTime = dt.AddSeconds(-dt.Second);

                        if (currentMinute == alarmTime)
                        {
                            // Stays empty unless IsSoundReminder parses true and a SoundPath
                            // property exists; AddNotifier receives it as is.
                            String soundPath = "";
                            if (todo.Properties.ContainsKey("IsSoundReminder"))
                            {
                                // bool.Parse throws on anything but true or false (any case),
                                // which lands in the catch above.
                                bool isSoundReminder = bool.Parse(todo.Properties["IsSoundReminder"].Value);
                                if (todo.Properties.ContainsKey("SoundPath") && isSoundReminder)
                                {
                                    soundPath = todo.Properties["SoundPath"].Value;
                                }
                            }

                            notifiers.AddNotifier("任务", DateTime.Now.ToString("t") + "\n" + todo.Summary, soundPath);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
        private void SetBackground()
        {
            Skin skin = Skin.InitSkinObj(Setting.Instance().AppSkinFilename);
            TodoForm todoForm = skin.ObjTodoForm;
            Utils.SetFont(this.tbkMonth, todoForm.ObjHeader.Font);
        }

        protected void Refresh()
        {
            // Font first, then the tree rebuild that also refreshes the alarm list.
            SetBackground();

            LoadTodos();
        }



        protected void ContextMenu_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clearing the flag lets a pending deselect-timer tick finish its work.
            menuOpened = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Buttons start collapsed and appear only while the mouse is over the control.
            this.btnAdd.Visibility = Visibility.Collapsed;
            this.btnMenu.Visibility = Visibility.Collapsed;
            this.btnClose.Visibility = Visibility.Collapsed;

            Refresh();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            this.btnAdd.Visibility = Visibility.Visible;
            this.btnMenu.Visibility = Visibility.Visible;
            // The close button is shown only when the host sets ShowCloseBtn.
            if (ShowCloseBtn)
            {
                this.btnClose.Visibility = Visibility.Visible;
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            // Hidden rather than Collapsed, so after the first hover the buttons keep their layout
            // space.
            this.btnAdd.Visibility = Visibility.Hidden;
            this.btnMenu.Visibility = Visibility.Hidden;
            this.btnClose.Visibility = Visibility.Hidden;
        }

        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseRightButtonDown(e);

            if (tdTreeView.SelectedItem is CalendarTodo)
            {
                var calTodo = tdTreeView.SelectedItem as CalendarTodo;
                miOpen.IsEnabled = true;
                miDelete.IsEnabled = !calTodo.IsReadOnly;
                miDeleteCompleted.IsEnabled = !calTodo.IsReadOnly;
            }
            else
            {
                miOpen.IsEnabled = false;
                miDelete.IsEnabled = false;
                miDeleteCompleted.IsEnabled = false;
            }
        }

        /// <summary>
        /// 列出所有Todo
        /// </summary>
        private void LoadTodos()
        {
            Skin skin = Skin.InitSkinObj(Setting.Instance().AppSkinFilename);
            TodoForm todoForm = skin.ObjTodoForm;
            List<CalItem> calItemList = new List<CalItem>();
            List<CalendarInfo> calendarInfoList = new List<CalendarInfo>();
            CalendarManager.Instance().GetCalendars(calendarInfoList);
            // Refreshes the static alarm list that NotifyTimer_Tick scans.
            CalendarManager.Instance().GetAlarmTodos(todoAlarmList);

            foreach (var calInfo in calendarInfoList)
            {
                // Skips inactive calendars and those whose iCal object is missing or not loaded.
                if (calInfo.IsActive && (calInfo.CalObject != null) && calInfo.CalObject.HasiCalObject)
                {
                    CalItem calItem = new CalItem(calInfo);
                    Utils.SetFont(calItem, todoForm.ObjEventDay.Font);

                    var todos = calInfo.CalObject.GetTodos();
                    foreach (var todo in todos)
                    {
                        if ((!Setting.Instance().ObjTodoTask.ShowTaskDone) && (todo.Status == DDay.iCal.DataTypes.TodoStatus.Completed))
                        {
                            continue;
                        }
                        CalendarTodo calTodo = new CalendarTodo(calInfo, todo);
                        calItem.Todos.Add(calTodo);
                        Utils.SetFont(calTodo, todoForm.ObjEventList.Font);
                    }

                    if (calItem.Todos.Count > 0)
                    {
                        // Reads SortStyles at indexes 0 to 2, so the list must hold at least three
                        // entries.
                        if (todoSort.SortStyles[0].SotType != SortType.None
                            || todoSort.SortStyles[1].SotType != SortType.None
                            || todoSort.SortStyles[2].SotType != SortType.None)
                        {
                            todoSort.Sort(calItem.Todos);
                        }
                        calItemList.Add(calItem);
                    }
                }
            }
            // A new list replaces the whole tree, so any selection is lost.
            this.tdTreeView.ItemsSource = calItemList;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Stores the hidden state and broadcasts a Task refresh; hiding the control is left to
            // whoever handles that refresh.
            Setting.Instance().StoreDisplay("DisplayTask", false);
            XEventHandler.ShouldRefresh(RefreshType.Task);
        }

        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            contextMenu.IsOpen = true;
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            FormTodoEdit formTodo = new FormTodoEdit((CalendarInfo)null, false, 0);
            formTodo.Show();
        }

        /// <summary>
        /// Captured on a right-button press in TreeViewItem_PreviewMouseDown and used by Open,
        /// Delete and Delete completed.
        /// </summary>
        CalendarTodo selectedItem = null;
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;

            // Dispatches on header text, so the menu headers must match these strings exactly.
            if (item.Header.ToString() == "新建")
            {
                FormTodoEdit formTodo = new FormTodoEdit((CalendarInfo)null, false, 0);
                formTodo.Show();
            }
            else if (item.Header.ToString() == "打开")
            {
                if (selectedItem != null)
                {
                    FormTodoEdit formTodo = new FormTodoEdit(selectedItem, false);
                    formTodo.Show();
                }
            }
            else if (item.Header.ToString() == "删除")
            {
                if (selectedItem != null)
                {
                    CalendarTodo calTodo = selectedItem;
                    calTodo.ObjCalendarInfo.CalObject.Remove(calTodo.ObjTodo);
                    XEventHandler.ShouldRefresh(RefreshType.Task | RefreshType.DayList);
                    if (MainForm.MooCalendar != null)
                    {
                        MainForm.MooCalendar.RefreshData();
                    }
                }
            }
            else if (item.Header.ToString() == "删除完成的")
            {
                if (selectedItem != null)
                {
                    selectedItem.ObjCalendarInfo.CalObject.DelCalendarCompletedTodos();
                    XEventHandler.ShouldRefresh(RefreshType.Task | RefreshType.DayList);
                    if (MainForm.MooCalendar != null)
                    {
                        MainForm.MooCalendar.RefreshData();
                    }
                }
            }
            else if (item.Header.ToString() == "设置")
            {
                // One settings form is kept in a static field; a second request only activates it.
                if (FormSetting.staticForm == null)
                {
                    FormSetting.staticForm = new FormSetting();
                    FormSetting.staticForm.Show();
                }
                else
                {
                    FormSetting.staticForm.Activate();
                }
            }
            else if (item.Header.ToString() == "排序")
            {
                FormSortTodo formSotTodo = new FormSortTodo(todoSort);
                formSotTodo.ShowDialog();
                if (formSotTodo.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    Refresh();
                }
            }
        }

        protected void TreeViewItem_MouseEnter(object sender, MouseEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;
            if (item.DataContext is CalendarTodo)
            {
                (item.DataContext as CalendarTodo).CkbVisibility = Visibility.Visible;

                item.IsSelected = true;
                e.Handled = true;
            }
        }

        protected void TreeViewItem_MouseLeave(object sender, MouseEventArgs e)
        {
            TreeViewItem item = sender as TreeViewItem;
            if (item.DataContext is CalendarTodo)
            {

                // Cancels any pending deselect of an earlier item before deciding what to do with
                // this one.
                timer.Stop();
                // With the menu open, deselecting is deferred to the timer so the right-clicked
                // item stays selected while the menu shows.
                if (menuOpened)
                {
                    timer.Tag = sender;
                    timer.Start();
                }
                else
                {
                    (item.DataContext as CalendarTodo).CkbVisibility = Visibility.Hidden;

                    item.IsSelected = false;
                    e.Handled = true;

                }
            }
        }


        protected void TreeViewItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            selectedItem = null;
            if (e.RightButton == MouseButtonState.Pressed)
            {
                // The tree's selection is the item that hovering selected.
                if (tdTreeView.SelectedItem is CalendarTodo)
                {
                    selectedItem = tdTreeView.SelectedItem as CalendarTodo;
                }
                menuOpened = true;
            }
            else if (e.LeftButton == MouseButtonState.Pressed)
            {
                // A left press cancels a pending deselect.
                timer.Stop();
            }
        }

        protected void TreeViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is TreeViewItem)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    TreeViewItem item = sender as TreeViewItem;
                    if (item.DataContext is CalendarTodo)
                    {
                        FormTodoEdit formTodo = new FormTodoEdit(item.DataContext as CalendarTodo, false);
                        formTodo.Show();
                    }
                }
            }
        }
    }
}

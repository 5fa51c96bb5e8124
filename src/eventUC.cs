/*
 * Shows calendar events grouped by day in a tree, for a run of days starting at the selected date,
 * and pops up reminders for events with alarms. LoadEvents pulls events from CalendarManager,
 * places each under every day it covers, and binds the result to evtTreeView. It also refills the
 * static alarm list that NotifyTimer_Tick scans once per minute. Refresh reapplies the skin font
 * and reloads; it runs on load and on ComponentChanged, while SelectedDayChanged only reloads.
 * Hovering selects an event item, and a short timer delays clearing that selection while the
 * context menu is open, so menu commands still see the hovered event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using DesktopiCalendar.GUI;
using DesktopiCalendar.GUI.TaskbarNotifier;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;

namespace DesktopiCalendar {
    /// <summary>
    /// eventUC.xaml 的交互逻辑
    /// </summary>
    public partial class EventUC : UserControl {
        /// <summary>
        /// 100 ms timer whose Tag holds the tree item left while the context menu was open; once
        /// menuOpened turns false it deselects that item and stops.
        /// </summary>
        protected DispatcherTimer timer; 
        /// <summary>
        /// Set true by a right-button press on a tree item, and false again when the context menu
        /// unloads.
        /// </summary>
        protected bool menuOpened;
        /// <summary>
        /// Shared by all instances: LoadEvents passes it to GetAlarmEvents, and NotifyTimer_Tick
        /// reads it.
        /// </summary>
        static private List<Occurrence> eventAlarmList = new List<Occurrence>();
        /// <summary>
        /// The last minute NotifyTimer_Tick checked. Static like the list, so the minute is checked
        /// once whichever instance ticks first.
        /// </summary>
        static private DateTime checkedMinute;
       
        /// <summary>
        /// Starts from the global calendar selection at construction, then follows
        /// SelectedDayChanged.
        /// </summary>
        private DateTime selectedDate = Control.UcCalendarDate.SelectedDate;
        /// <summary>
        /// Only when true does hovering the control reveal btnClose.
        /// </summary>
        public bool ShowCloseBtn { get;set; }
        /// <summary>
        /// One list instance is kept and refilled, so LoadEvents must reset ItemsSource to make the
        /// tree rebind.
        /// </summary>
        List<DateItem> dateItems;
        /// <summary>
        /// Captured on a right-button press, before the menu opens, and read by the Open and Delete
        /// commands.
        /// </summary>
        CalendarEvent selectedItem;
        Notifiers notifiers;
        public EventUC() {
            this.ShowCloseBtn = false;
            this.dateItems = new List<DateItem>();
            this.notifiers = new Notifiers();
            this.InitializeComponent();
            
            // Setting IsEnabled starts the timer at once; until a tree item is put in Tag its
            // ticks do nothing.
            this.timer = new DispatcherTimer();
            this.timer.Interval = TimeSpan.FromMilliseconds(100);
            this.timer.IsEnabled = true;
            this.timer.Tick += delegate(object sender, EventArgs e) {
                // treeView can't know when this contextmenu will be opened;
                if(this.timer.Tag is TreeViewItem && (!this.menuOpened)) {
                    (this.timer.Tag as TreeViewItem).IsSelected = false;
                    this.timer.Stop();
                }
            };

            this.notifyTimer = new DispatcherTimer();
            this.notifyTimer.Interval = TimeSpan.FromSeconds(1);
            this.notifyTimer.IsEnabled = true;
            this.notifyTimer.Tick += this.NotifyTimer_Tick;

            // Dispatcher.Invoke runs the refresh on this control's thread, and IsLoaded skips it
            // before Window_Loaded has done the first load.
            XEventHandler.ComponentChanged += delegate {
                this.Dispatcher.Invoke(new Action(() => {
                    if(IsLoaded) {
                        Refresh();
                    }
                }));
            };
            // Reloads for the new day without reapplying the skin font.
            XEventHandler.SelectedDayChanged += delegate (DateTime date) {
                this.selectedDate = date;
                LoadEvents();
            };
        }

        DispatcherTimer notifyTimer;
        // 事件提醒
        private void NotifyTimer_Tick(object sender, EventArgs e) {
            // Current time with seconds dropped, so it can be compared with alarm times built the
            // same way.
            DateTime time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
            // The timer ticks every second, but reminders are checked only on the first tick of
            // each minute, so a tick that slips past second zero still checks its minute once.
            if(time == checkedMinute)
                return;
            // Stored before the empty-list check, so each minute is handled at most once even with
            // no alarms.
            checkedMinute = time;
            if(eventAlarmList.Count == 0)
                return;

            foreach(Occurrence o in eventAlarmList) {
                Event evt = (Event)o.Component;
                if(evt.Alarms.Count == 0) continue;

                try {
                    // Occurrences with no real start time are skipped.
                    if(o.Period.StartTime == new iCalDateTime(DateTime.MinValue)) continue;
                    DateTime alarm = o.Period.StartTime.UTC.ToLocalTime();
                    // Only the first alarm counts. Its trigger duration is added to the start with
                    // the seconds removed. Example: start 09:30:45 with a trigger of -15 minutes
                    // gives 09:30:00 - 00:15:00 = 09:15:00, which matches the tick at 09:15.
                    alarm = alarm.AddSeconds(-alarm.Second) + evt.Alarms[0].Trigger.Duration;                    
                    if(time == alarm) {
                        string songFile = "";
                        if(evt.Properties.ContainsKey("IsSoundReminder")) {
                            // A non-boolean value makes bool.Parse throw; the empty catch then
                            // skips this occurrence without a notifier.
                            bool isSoundReminder = bool.Parse(evt.Properties["IsSoundReminder"].Value);
                            if(evt.Properties.ContainsKey("SoundPath") && isSoundReminder) {
                                songFile = evt.Properties["SoundPath"].Value;
                            }
                        }
                        // Popup text is the current short time, a line break, then the event
                        // summary; songFile stays empty unless sound reminders are on and a path
                        // is set.
                        notifiers.AddNotifier("事件", DateTime.Now.ToString("t") + "\n" + (string)evt.Summary, songFile);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// 设置背景
        /// </summary>
        private void SetBackground() {
            // Reloads the skin from the configured file on each call; only the header font is
            // applied, to tbkMonth.
            Skin skin = Skin.InitSkinObj(Setting.Instance().AppSkinFilename);
            var header = skin.ObjEventForm.ObjHeader;
            Background bkg = skin.ObjEventForm.ObjBackground;
            Utils.SetFont(this.tbkMonth, header.Font);
        }

        protected void Refresh() {
            SetBackground();
            LoadEvents();
        }

        protected void ContextMenu_Unloaded(object sender, RoutedEventArgs e) {
            this.menuOpened = false;
        }

        /// <summary>
        /// Buttons stay hidden until the mouse enters the control.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            btnAdd.Visibility = Visibility.Hidden;
            btnMenu.Visibility = Visibility.Hidden;
            btnClose.Visibility = Visibility.Hidden;
            Refresh();
        }

        protected override void OnMouseEnter(MouseEventArgs e) {
            base.OnMouseEnter(e);
            btnAdd.Visibility = Visibility.Visible;
            btnMenu.Visibility = Visibility.Visible;
            if(this.ShowCloseBtn) 
                btnClose.Visibility = Visibility.Visible;
        }

        protected override void OnMouseLeave(MouseEventArgs e) {
            base.OnMouseLeave(e);
            btnAdd.Visibility = Visibility.Hidden;
            btnMenu.Visibility = Visibility.Hidden;
            btnClose.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Sets up the menu before it opens: Open needs a selected event, and Delete also needs it
        /// to be writable.
        /// </summary>
        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e) {
            base.OnPreviewMouseRightButtonDown(e);
            if (this.evtTreeView.SelectedItem is CalendarEvent) {
                CalendarEvent evt = this.evtTreeView.SelectedItem as CalendarEvent;
                this.miOpen.IsEnabled = true;
                this.miDelete.IsEnabled = !evt.IsReadOnly;
            } else {
                this.miOpen.IsEnabled = false;
                this.miDelete.IsEnabled = false;
            }
        }

        // 加载事件
        private void LoadEvents() {
            Setting setting = Setting.Instance();
            Skin skin = Skin.InitSkinObj(setting.AppSkinFilename);
            EventForm eventForm = skin.ObjEventForm;

            // One DateItem per displayed day, keyed by selectedDate plus i days, so any time of
            // day in selectedDate stays in the keys.
            Dictionary<DateTime, DateItem> dictionary = new Dictionary<DateTime, DateItem>();
            List<CalendarEvent> evts = new List<CalendarEvent>();
            // Events are fetched from the selected day's midnight to Maxday days later. Each one is
            // then placed under each day it covers.
            CalendarManager.Instance().GetEvents(evts, this.selectedDate.Date, this.selectedDate.Date.AddDays(setting.ObjAppointment.Maxday));
            CalendarManager.Instance().GetAlarmEvents(eventAlarmList);
            for(int i = 0; i < setting.ObjAppointment.Maxday; i++) {
                DateTime d = this.selectedDate.AddDays(i);
                DateItem item = new DateItem(d);
                dictionary.Add(d, item);

                Utils.SetFont(item, eventForm.ObjEventDay.Font);
            }

            foreach(CalendarEvent data in evts) {
                try {
                    if (data.ObjOccurrence == null) continue;
                    if (data.ObjOccurrence.Period == null) continue;
                    Event evt = (Event)data.ObjOccurrence.Component;
                    if (evt == null) continue;

                    Utils.SetFont(data, eventForm.ObjEventList.Font);
                    
                    // Timed events are converted from UTC to local time; all-day events use their
                    // stored value unconverted.
                    DateTime dtStart = data.ObjOccurrence.Period.StartTime.UTC.ToLocalTime();
                    DateTime dtEnd = data.ObjOccurrence.Period.EndTime.UTC.ToLocalTime();
                    if(evt.IsAllDay) {
                        dtStart = data.ObjOccurrence.Period.StartTime.Value;
                        dtEnd = data.ObjOccurrence.Period.EndTime.Value;
                        // An all-day event whose start equals its end would match no day under the
                        // end-exclusive test below; stretching the end 23 hours puts it on its own
                        // day only.
                        if(dtStart == dtEnd)
                            dtEnd = dtEnd.AddHours(23);
                    }
                    for(int i = 0; i < setting.ObjAppointment.Maxday; i++) {
                        DateTime d = this.selectedDate.AddDays(i);
                        if(!dictionary.ContainsKey(d))
                            continue;
                        if(evt.IsAllDay) {
                            // All-day ranges are end-exclusive: an event from day D to D+2 appears
                            // on D and D+1.
                            if(dtStart > d.Date || dtEnd <= d.Date)
                                continue;
                        }
                        else {
                            // Timed ranges compare whole dates and include the end date: 22:00 to
                            // 01:00 the next day appears on both days.
                            if(dtStart.Date > d.Date || dtEnd.Date < d.Date)
                                continue;
                        }
                        dictionary[d].Components.Add(data);
                    }
                }
                catch { }
            }

            this.dateItems.Clear();
            foreach(KeyValuePair<DateTime, DateItem> item in dictionary) {
                this.dateItems.Add(item.Value);
            }
            // Clearing the source first forces the tree to rebuild from the reused list.
            this.evtTreeView.ItemsSource = null;
            this.evtTreeView.ItemsSource = this.dateItems;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e) {
            // Turns off the appointment display in the stored settings and asks the application to
            // refresh that view.
            Setting.Instance().StoreDisplay("DisplayAppointment", false);
            XEventHandler.ShouldRefresh(RefreshType.Appointment);
        }

        private void btnMenu_Click(object sender, RoutedEventArgs e) {
            this.contextMenu.IsOpen = true;
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e) {
            // The new event starts on the global calendar selection, not on this control's
            // selectedDate.
            FormEventEdit f = new FormEventEdit(Control.UcCalendarDate.SelectedDate);
            f.Show();
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e) {
            MenuItem item = sender as MenuItem;
            // Commands are told apart by header text (New, Open, Delete, Settings), so changing a
            // header in XAML changes which branch runs.
            if (item.Header.ToString() == "新建") {
                FormEventEdit f = new FormEventEdit(Control.UcCalendarDate.SelectedDate);
                f.Show();
            }
            else if (item.Header.ToString() == "打开") {
                if (this.selectedItem != null) {
                    FormEventEdit f = new FormEventEdit(this.selectedItem);
                    f.Show();
                }
            }
            else if (item.Header.ToString() == "删除") {
                if (this.selectedItem == null) return;
                CalendarEvent old = this.selectedItem;
                CalendarEvent evt = old;
                iCalDateTime iTime = old.ObjOccurrence.Period.StartTime;
                // Events from read-only calendars are left alone.
                if(evt.ObjCalendarInfo.IsReadOnly) return;

                Event ev = (Event)evt.ObjOccurrence.Component;
                // For a recurring event a dialog chooses between deleting the whole series and
                // excluding just this occurrence. Cancelling returns without raising
                // ComponentChanged.
                if (ev.RRule != null) {
                    DeleteOptionDialog d = new DeleteOptionDialog();
                    if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                        evt = old;
                        if (d.DeleteSerials) evt.ObjCalendarInfo.CalObject.DeleteEvent(ev);
                        else {
                            // The occurrence start becomes an exception date, either as a new
                            // exception or appended to the first existing EXDATE list, and the
                            // event is saved with a fresh Last_Modified.
                            if (ev.ExDate == null) ev.AddSingleException(iTime);
                            else ev.ExDate[0].Add(iTime.UTC);
                            ev.Last_Modified = new iCalDateTime(DateTime.Now);
                            evt.ObjCalendarInfo.CalObject.SaveEvent(ev);
                        }
                    }
                    else return;
                }
                else evt.ObjCalendarInfo.CalObject.DeleteEvent(ev);
                XEventHandler.OnComponentChanged(); //whe data was changed, raise this event, so calendar and other ui can be refreshed!
            }
            else if (item.Header.ToString() == "设置") {
                // Only one settings window is kept through the static field; later clicks bring it
                // forward.
                if (FormSetting.staticForm == null) {
                    FormSetting.staticForm = new FormSetting();
                    FormSetting.staticForm.Show();
                }
                else {
                    FormSetting.staticForm.Activate();
                }
            }
        }

        /// <summary>
        /// Hovering selects event rows only; Handled stops the event from reaching the enclosing
        /// day item.
        /// </summary>
        protected void TreeViewItem_MouseEnter(object sender, MouseEventArgs e) {
            TreeViewItem item = sender as TreeViewItem;
            if (item.DataContext is CalendarEvent) {
                item.IsSelected = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// If the menu is open, a menu item may be being chosen now, so deselection is handed to
        /// the timer instead of done at once.
        /// </summary>
        protected void TreeViewItem_MouseLeave(object sender, MouseEventArgs e) {
            TreeViewItem item = sender as TreeViewItem;
            if (item.DataContext is CalendarEvent) {
                this.timer.Stop();
                if (this.menuOpened) { // 如果有菜单，那么有可能在此刻恰好选择了某菜单
                    this.timer.Tag = sender;
                    this.timer.Start();
                }
                else {
                    item.IsSelected = false;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// The menu works on the item selected by hovering, so it is captured here before the menu
        /// opens; a left press cancels any pending deselect.
        /// </summary>
        protected void TreeViewItem_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            this.selectedItem = null;
            if (e.RightButton == MouseButtonState.Pressed) {
                if (this.evtTreeView.SelectedItem is CalendarEvent) {
                    this.selectedItem = this.evtTreeView.SelectedItem as CalendarEvent;
                }
                this.menuOpened = true;

            }
            else if (e.LeftButton == MouseButtonState.Pressed) {
                this.timer.Stop();
            }
        }

        /// <summary>
        /// Double-clicking an event row opens it in the editor; day rows are ignored.
        /// </summary>
        protected void TreeViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            if (sender is TreeViewItem && e.LeftButton == MouseButtonState.Pressed) {
                TreeViewItem item = sender as TreeViewItem;
                if (item.DataContext is CalendarEvent) {
                    FormEventEdit f = new FormEventEdit(item.DataContext as CalendarEvent);
                    f.Show();
                }
            }
        }
    }
}

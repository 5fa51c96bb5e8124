using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DesktopiCalendar.Core;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Core;
using Jalveren.BigCalendar.Print;
namespace Jalveren.BigCalendar.Forms
{
    /// <summary>
    /// 日程编辑器：按月/周/日/列表列出选中日期所在范围的事件，可新建、打开、删除和打印事件
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// 唯一打开的日程编辑器，关闭后为null
        /// </summary>
        public static MainForm MooCalendar { get; set; }

        /// <summary>
        /// Always held at midnight, because the SelectedDate setter strips the time.
        /// </summary>
        private DateTime selectedDate = DateTime.Now.Date;
        private ViewType viewType = ViewType.Month;
        private ComboBox comboView = new ComboBox();
        private Label labelRange = new Label();
        private ListView listEvents = new ListView();
        private ListBox listTodos = new ListBox();

        public MainForm(bool topMost)
        {
            TopMost = topMost;
            Text = "日程编辑器";
            Font = new Font("Microsoft YaHei", 9F);
            Size = new Size(900, 600);
            StartPosition = FormStartPosition.CenterScreen;

            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 36, Padding = new Padding(4) };
            bar.Controls.Add(NewButton("<", delegate { Step(-1); }));
            // Goes through the setter, so the time of day is dropped and the view refreshes.
            bar.Controls.Add(NewButton("今天", delegate { SelectedDate = DateTime.Now; }));
            bar.Controls.Add(NewButton(">", delegate { Step(1); }));
            comboView.Name = "comboView";
            comboView.DropDownStyle = ComboBoxStyle.DropDownList;
            comboView.Items.AddRange(new object[] { "月", "周", "日", "列表" });
            // The item order must match the ViewType values, since the index is cast to and from
            // ViewType.
            comboView.SelectedIndex = (int)viewType;
            comboView.Width = 70;
            comboView.SelectedIndexChanged += delegate { viewType = (ViewType)comboView.SelectedIndex; RefreshData(); };
            bar.Controls.Add(comboView);
            bar.Controls.Add(NewButton("新建", delegate { EditEvent(null); }));
            bar.Controls.Add(NewButton("打开", delegate { if (SelectedEvent != null) EditEvent(SelectedEvent); }));
            bar.Controls.Add(NewButton("删除", delegate { DeleteEvent(); }));
            bar.Controls.Add(NewButton("打印", delegate { new PrintPage1(selectedDate, viewType, CalendarManager.Instance()).ShowDialog(this); }));
            labelRange.AutoSize = true;
            labelRange.Margin = new Padding(10, 6, 0, 0);
            bar.Controls.Add(labelRange);

            listEvents.Name = "listEvents";
            listEvents.Dock = DockStyle.Fill;
            listEvents.View = View.Details;
            listEvents.FullRowSelect = true;
            listEvents.HideSelection = false;
            listEvents.MultiSelect = false;
            listEvents.Columns.Add("日期", 150);
            listEvents.Columns.Add("时间", 110);
            listEvents.Columns.Add("主题", 260);
            listEvents.Columns.Add("日历", 110);
            listTodos.Name = "listTodos";
            listTodos.Dock = DockStyle.Right;
            listTodos.Width = 200;
            Controls.Add(listEvents);
            Controls.Add(listTodos);
            Controls.Add(bar);

            // XEventHandler's event is static, so it holds this form; removing the handler on
            // Dispose stops refreshes of a form that is gone.
            XEventHandler.ComponentChanged += OnComponentChanged;
            Disposed += delegate { XEventHandler.ComponentChanged -= OnComponentChanged; };
            // MooCalendar is cleared only if it still points at this form, so a newer editor stays
            // registered.
            FormClosed += delegate { if (MooCalendar == this) MooCalendar = null; };
            RefreshData();
        }

        /// <summary>
        /// 选中的日期，改变后重新显示
        /// </summary>
        public DateTime SelectedDate
        {
            get { return selectedDate; }
            set { selectedDate = value.Date; RefreshData(); }
        }

        private CalendarEvent SelectedEvent
        {
            // The Tag holds the CalendarEvent stored by RefreshData. MultiSelect is off, so at
            // most one item is selected.
            get { return listEvents.SelectedItems.Count == 0 ? null : (CalendarEvent)listEvents.SelectedItems[0].Tag; }
        }

        private Button NewButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true, Height = 26 };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// 视图的开始和结束（不含）日期
        /// </summary>
        private void GetRange(out DateTime start, out DateTime end)
        {
            // The end is exclusive. With the date on day 14 of a month, Month spans day 1 up to
            // the next month's 1st, Day spans day 14 up to day 15, and List spans day 14 up to day
            // 14 of the next month.
            switch (viewType)
            {
                case ViewType.Month:
                    start = new DateTime(selectedDate.Year, selectedDate.Month, 1);
                    end = start.AddMonths(1);
                    break;
                case ViewType.Week:
                    // The week's first day comes from PrintCommon.FirstOfWeek using the
                    // Sunday-start setting, and the week covers seven days from it.
                    start = PrintCommon.FirstOfWeek(selectedDate, Setting.Instance().ObjGeneralSetting.IsStartFromSunday);
                    end = start.AddDays(7);
                    break;
                case ViewType.Day:
                    start = selectedDate;
                    end = start.AddDays(1);
                    break;
                default:
                    start = selectedDate;
                    end = start.AddMonths(1);
                    break;
            }
        }

        private void Step(int step)
        {
            // Month and List views both step by a month. AddMonths clamps the day, so day 31
            // stepped into a 30-day month becomes day 30 and stays 30 when stepping back.
            if (viewType == ViewType.Week) SelectedDate = selectedDate.AddDays(7 * step);
            else if (viewType == ViewType.Day) SelectedDate = selectedDate.AddDays(step);
            else SelectedDate = selectedDate.AddMonths(step);
        }

        /// <summary>
        /// 从CalendarManager重新读取事件和任务并显示
        /// </summary>
        public void RefreshData()
        {
            DateTime start, end;
            GetRange(out start, out end);
            // Because the end is exclusive, the label shows the day before it as the last day.
            labelRange.Text = start.ToString("yyyy-MM-dd") + " - " + end.AddDays(-1).ToString("yyyy-MM-dd");
            List<CalendarEvent> events = new List<CalendarEvent>();
            // The query ends one second before the exclusive end, at 23:59:59 of the last day
            // shown.
            CalendarManager.Instance().GetEvents(events, start, end.AddSeconds(-1));
            // Redrawing is held while the whole list is cleared and rebuilt.
            listEvents.BeginUpdate();
            listEvents.Items.Clear();
            foreach (CalendarEvent ev in events)
            {
                DateTime s, e;
                PrintCommon.Span(ev, out s, out e);
                ListViewItem item = new ListViewItem(s.ToString("yyyy-MM-dd ") + PrintCommon.DayName(s));
                // All-day events show one marker instead of a start-end time span.
                item.SubItems.Add(PrintCommon.IsAllDay(ev) ? "全天" : s.ToString("HH:mm") + "-" + e.ToString("HH:mm"));
                item.SubItems.Add(PrintCommon.Summary(ev));
                // An event without calendar info gets an empty calendar column.
                item.SubItems.Add(ev.ObjCalendarInfo == null ? "" : ev.ObjCalendarInfo.Name);
                item.Tag = ev;
                listEvents.Items.Add(item);
            }
            listEvents.EndUpdate();
            List<CalendarTodo> todos = new List<CalendarTodo>();
            CalendarManager.Instance().GetTodos(todos);
            listTodos.Items.Clear();
            listTodos.Items.AddRange(todos.ToArray());
        }

        private void OnComponentChanged()
        {
            // The event may be raised off the UI thread; BeginInvoke queues the refresh there
            // without waiting for it.
            if (InvokeRequired) BeginInvoke(new Action(RefreshData));
            else RefreshData();
        }

        /// <summary>
        /// 新建（ev为null）或打开事件；编辑窗口不替本窗口刷新，关闭后自己刷新
        /// </summary>
        private void EditEvent(CalendarEvent ev)
        {
            // A new event starts on the selected date. The using block disposes the dialog once it
            // has closed.
            using (FormEventEdit form = ev == null ? new FormEventEdit(selectedDate, true) : new FormEventEdit(ev, true))
            {
                form.ShowDialog(this);
            }
            RefreshData();
        }

        /// <summary>
        /// 删除选中的事件，与事件面板的删除相同：重复事件可只删这一次
        /// </summary>
        private void DeleteEvent()
        {
            CalendarEvent evt = SelectedEvent;
            // Does nothing when no event is selected or its calendar is read-only.
            if (evt == null || evt.ObjCalendarInfo.IsReadOnly) return;
            // The selected occurrence's start, which is used to except only that occurrence from
            // the series.
            iCalDateTime iTime = evt.ObjOccurrence.Period.StartTime;
            Event ev = (Event)evt.ObjOccurrence.Component;
            // Only events with an RRule ask whether to delete the whole series or one occurrence;
            // a single event is deleted without asking.
            if (ev.RRule != null)
            {
                using (DeleteOptionDialog d = new DeleteOptionDialog())
                {
                    // Cancelling leaves the event as it was, and no change notification is raised.
                    if (d.ShowDialog(this) != DialogResult.OK) return;
                    if (d.DeleteSerials) evt.ObjCalendarInfo.CalObject.DeleteEvent(ev);
                    else
                    {
                        // Without an ExDate list a new exception is added; otherwise the UTC time
                        // is appended to the first existing list.
                        if (ev.ExDate == null) ev.AddSingleException(iTime);
                        else ev.ExDate[0].Add(iTime.UTC);
                        // Last_Modified is set to the current time before the event is saved back
                        // to its calendar.
                        ev.Last_Modified = new iCalDateTime(DateTime.Now);
                        evt.ObjCalendarInfo.CalObject.SaveEvent(ev);
                    }
                }
            }
            else evt.ObjCalendarInfo.CalObject.DeleteEvent(ev);
            // 数据变化的通知也让本窗口刷新
            XEventHandler.OnComponentChanged();
        }
    }
}

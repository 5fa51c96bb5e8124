using System;
using System.Collections.Generic;
using System.Linq;
using DesktopiCalendar.Kernel.Calendars;

namespace DesktopiCalendar.Core
{
    /// <summary>
    /// The to-do list order: three levels, each a SortType (None skips the level). One object per process;
    /// FormSortTodo changes the levels in place.
    /// </summary>
    public class TodoSort
    {
        public class SortStyle
        {
            public SortType SotType { get; set; }
        }

        private static readonly TodoSort instance = new TodoSort();

        public static TodoSort Instance()
        {
            return instance;
        }

        public SortStyle[] SortStyles { get; } = { new SortStyle(), new SortStyle(), new SortStyle() };

        /// <summary>Sorts in place by level 1, then 2, then 3; ties keep their order.</summary>
        public void Sort(List<CalendarTodo> todos)
        {
            List<CalendarTodo> sorted = todos.OrderBy(t => t, Comparer<CalendarTodo>.Create(Compare)).ToList();
            todos.Clear();
            todos.AddRange(sorted);
        }

        private int Compare(CalendarTodo x, CalendarTodo y)
        {
            foreach (SortStyle style in SortStyles)
            {
                int ret = Compare(style.SotType, x, y);
                if (ret != 0)
                    return ret;
            }
            return 0;
        }

        /// <summary>Summary A-Z; due date earliest first; priority 1 first; status in TodoStatus order. Missing values go last.</summary>
        private static int Compare(SortType type, CalendarTodo x, CalendarTodo y)
        {
            switch (type)
            {
                case SortType.Summary:
                    return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
                case SortType.Due:
                    return (x.ObjTodo.Due?.UTC ?? DateTime.MaxValue).CompareTo(y.ObjTodo.Due?.UTC ?? DateTime.MaxValue);
                case SortType.Priority:
                    return (x.ObjTodo.Priority > 0 ? x.ObjTodo.Priority : 10).CompareTo(y.ObjTodo.Priority > 0 ? y.ObjTodo.Priority : 10);
                case SortType.Status:
                    return x.ObjTodo.Status.CompareTo(y.ObjTodo.Status);
            }
            return 0;
        }
    }
}

/*
 * Records one change to a calendar component as a plain record: HisValue holds the component
 * passed as history, Value holds the current one, and Type holds the operation kind. The
 * parameterless constructor sets both components to null and Type to OperateType.None.
 */
using System;
using System.Net.Http;

namespace DesktopiCalendar.Kernel
{
    public class UniqueComponentModified
    {
        public DDay.iCal.Components.UniqueComponent HisValue;

        public DDay.iCal.Components.UniqueComponent Value;

        public OperateType Type;

        public UniqueComponentModified()
        {
            this.HisValue = null;
            this.Value = null;
            this.Type = OperateType.None;
        }

        public UniqueComponentModified(DDay.iCal.Components.UniqueComponent history,
            DDay.iCal.Components.UniqueComponent value, OperateType type)
        {
            this.HisValue = history;
            this.Value = value;
            this.Type = type;
        }
    }
}

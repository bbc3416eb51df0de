/*
 * Holds the same fields as TimeZoneInfo.TransitionTime as settable properties rather than a
 * read-only struct.
 */
using System;

namespace RalmeNo.GCommon.Contract.Server.Common.TimeZone
{
    public class TransitionTime
    {
        public int Day { get; set; }

        public int Month { get; set; }

        public int Week { get; set; }

        public DayOfWeek DayOfWeek { get; set; }

        public bool IsFixedDateRule { get; set; }

        public DateTime TimeOfDay { get; set; }
    }
}

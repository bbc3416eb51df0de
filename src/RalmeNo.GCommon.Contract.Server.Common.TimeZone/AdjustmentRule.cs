/*
 * Holds the same fields as TimeZoneInfo.AdjustmentRule: a date range, the daylight delta, and
 * transition start and end. It uses a plain settable class instead.
 */
using System;

namespace RalmeNo.GCommon.Contract.Server.Common.TimeZone
{
    public class AdjustmentRule
    {
        public DateTime DateStart { get; set; }

        public DateTime DateEnd { get; set; }

        public TimeSpan DaylightDelta { get; set; }

        public TransitionTime DaylightTransitionStart { get; set; }

        public TransitionTime DaylightTransitionEnd { get; set; }
    }
}

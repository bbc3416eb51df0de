/*
 * A settable copy of time zone data: id, display name, zone text, base UTC offset, daylight
 * support, DateTimeKind and adjustment rules.
 */
using System;
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Server.Common.TimeZone
{
    public class AveTimeZone
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }

        public string Zone { get; set; }

        public TimeSpan BaseUtcOffset { get; set; }

        public bool SupportsDaylightSavingTime { get; set; }

        /// <summary>
        /// HashCode is stored as data. This class does not override GetHashCode, so the two are not
        /// tied.
        /// </summary>
        public int HashCode { get; set; }

        public DateTimeKind Kind { get; set; }

        public List<AdjustmentRule> AdjustmentRules { get; set; }
    }
}

/*
 * Carries date and time format patterns, a location, local and system time zone ids, and a list of
 * available zones.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Server.Common.TimeZone
{
    public class TimeSettingDto
    {
        public string DatePattern { get; set; }

        public string TimePattern { get; set; }

        public string Location { get; set; }

        public string LocalTimeZoneId { get; set; }

        public string SystemTimeZoneId { get; set; }

        public List<AveTimeZone> TimeZones { get; set; }
    }
}

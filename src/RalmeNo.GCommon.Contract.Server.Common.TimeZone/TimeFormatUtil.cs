/*
 * Keeps process-wide time settings in public static properties and finds a zone by id in the
 * shared list. Any caller can replace the list or the default patterns for all others.
 * ALLTIMEZONES starts empty and may be set to null.
 */
using System;
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Server.Common.TimeZone
{
    public static class TimeFormatUtil
    {
        public static List<AveTimeZone> ALLTIMEZONES { get; set; } = new List<AveTimeZone>();

        public static AveTimeZone SYSTEMTIMEZONE { get; set; }

        public static AveTimeZone UTCTIMEZONE { get; set; }

        public static string DATEPATTERN { get; set; } = "yyyy-MM-dd";

        public static string TIMEPATTERN { get; set; } = "HH:mm:ss";

        public static AveTimeZone GetTimeZoneById(string id)
        {
            // Reading the property once keeps the null check and the search on the same list.
            List<AveTimeZone> timeZones = ALLTIMEZONES;
            if (timeZones == null || id == null)
            {
                return null;
            }
            // Matches ordinally and case-insensitively, skipping null entries. Find returns the
            // first match or null, so "utc" finds an entry whose Id is "UTC".
            return timeZones.Find(t => t != null && string.Equals(t.Id, id, StringComparison.OrdinalIgnoreCase));
        }
    }
}

/*
 * Holds date and time format strings and converts a DateTime to a 14-digit invariant-culture
 * stamp: year, month, day, hour, minute and second.
 */
using System;
using System.Globalization;

namespace RalmeNo.GCommon.Utility
{
    public static class AveDateTimeUtility
    {
        public const string DATETYPE_FOR_SYSTEMOPTION001 = "yyyy-MM-dd";

        public const string TIMETYPE_FOR_SYSTEMOPTION001 = "HH:mm:ss";

        public static string ConvertToType002(DateTime dateTime)
        {
            return dateTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }
    }
}

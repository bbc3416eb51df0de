/*
 * Groups string key and value constants for log records into nested static classes.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.LogCollector
{
    public static class LogConstants
    {
        /// <summary>
        /// Each value matches its field name except Servicename, whose value is spelt ServiceName,
        /// so lookups must go through the constant rather than a typed string.
        /// </summary>
        public static class MediaServiceStatus
        {
            public const string Status = "Status";

            public const string Servicename = "ServiceName";

            public const string Host = "Host";

            public const string Port = "Port";

            public const string Version = "Version";
        }

        public static class PersistentLogParams
        {
            public const string LogType = "LogType";

            public const string EventDescriptionType = "EventDescriptionType";
        }

        /// <summary>
        /// Holds one log type value string.
        /// </summary>
        public static class LogType
        {
            public const string NetAppASUPLog = "NetAppASUPLog";
        }
    }
}

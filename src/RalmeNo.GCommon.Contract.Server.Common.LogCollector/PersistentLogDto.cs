/*
 * A log record with category, source and level strings and a numeric event id. Extension maps
 * string keys to arbitrary objects and is null until assigned.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Server.Common.LogCollector
{
    public class PersistentLogDto
    {
        public string TaskCategory { get; set; }

        public string EventSource { get; set; }

        public string LogLevel { get; set; }

        public int EventID { get; set; }

        public Dictionary<string, object> Extension { get; set; }
    }
}

/*
 * Writes each PersistentLogDto as one INFO line through the cached AveLogger for the given type,
 * and skips a null log.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using RalmeNo.GCommon.Contract.Server.Common.LogCollector;

namespace RalmeNo.GCommon
{
    public class AvePersistentLogger
    {
        private readonly AveLogger logger;

        public AvePersistentLogger(Type type)
        {
            logger = AveLogger.GetInstance(type);
        }

        public void SaveLog(PersistentLogDto log)
        {
            if (log == null)
            {
                return;
            }
            List<string> entries = new List<string>();
            if (log.Extension != null)
            {
                foreach (KeyValuePair<string, object> entry in log.Extension)
                {
                    // For example, Extension {Plan: P1, Count: 3} becomes Plan=P1; Count=3, and a
                    // null value prints as nothing after the equals sign.
                    entries.Add(string.Format(CultureInfo.InvariantCulture, "{0}={1}", entry.Key, entry.Value));
                }
            }
            // The values go in as format arguments, so braces inside them are not read as
            // placeholders.
            logger.Info(
                "TaskCategory = {0}, EventSource = {1}, LogLevel = {2}, EventID = {3}, Extension = [{4}]",
                log.TaskCategory,
                log.EventSource,
                log.LogLevel,
                log.EventID,
                string.Join("; ", entries.ToArray()));
        }
    }
}

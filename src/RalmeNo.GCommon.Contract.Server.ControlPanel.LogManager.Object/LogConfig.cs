/*
 * Carries one target service with an integer log level and integer limits on log file count and
 * file size, as the argument of ChangeFileOptions.
 */
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object
{
    public class LogConfig
    {
        public ServiceDto Service { get; set; }
        public int LogLevel { get; set; }
        public int MaxFileCount { get; set; }
        public int MaxFileSize { get; set; }
    }
}

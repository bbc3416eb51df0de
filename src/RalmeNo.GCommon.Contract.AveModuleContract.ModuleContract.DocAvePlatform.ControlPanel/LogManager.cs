/*
 * Holds the log manager job type as a const string, which is copied into calling assemblies at
 * build time.
 */
namespace RalmeNo.GCommon.Contract.AveModuleContract.ModuleContract.DocAvePlatform.ControlPanel
{
    public static class LogManager
    {
        public const string JOB_TYPE_LOG_MANAGER = "LogManager";
    }
}

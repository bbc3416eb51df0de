/*
 * Declares one operation that accepts a PersistentLogDto to save.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.LogCollector
{
    public interface ILogCollector
    {
        void SaveLog(PersistentLogDto log);
    }
}

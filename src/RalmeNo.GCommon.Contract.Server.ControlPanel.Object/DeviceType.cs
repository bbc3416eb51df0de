/*
 * Single-member device kind, so CacheStorage has the implicit value 0.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public enum DeviceType
    {
        CacheStorage
    }
}

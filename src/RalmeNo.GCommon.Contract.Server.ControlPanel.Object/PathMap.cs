/*
 * Pairs an integer index with disk information, as listed in CacheSettingExtension.Path.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class PathMap
    {
        public int Index { get; set; }
        public DiskInfoDto DiskInfo { get; set; }
    }
}

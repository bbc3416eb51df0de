/*
 * Pairs a service name with its cache extension details and a threshold switch.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class CacheSettingDto
    {
        public string ServiceName { get; set; }
        public CacheSettingExtension Extension { get; set; }
        public bool EnableThreshold { get; set; }
    }
}

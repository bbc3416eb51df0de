/*
 * Cache details: a host, indexed disk path mappings, an integer service type, and integer arrays
 * for retention and threshold.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class CacheSettingExtension
    {
        public string Host { get; set; }
        public List<PathMap> Path { get; set; }
        public int ServiceType { get; set; }
        public int[] Retention { get; set; }
        public int[] Threshold { get; set; }
    }
}

/*
 * Describes one registered service or agent: identity, address and port, version, time zone, cache
 * info, kind, availability, log level, install state, farm, agent type and license status. Many
 * agent and group operations take or return it.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class ServiceDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public int Port { get; set; }
        public string Version { get; set; }
        public string TimeZoneId { get; set; }
        public string CacheInfo { get; set; }
        public ServiceType Type { get; set; }
        public ServiceActive Status { get; set; }
        public int LogLevel { get; set; }
        public ServiceState State { get; set; }
        public string FarmId { get; set; }
        public string AgentType { get; set; }
        public LicenseStatus LicenseStatus { get; set; }
    }
}

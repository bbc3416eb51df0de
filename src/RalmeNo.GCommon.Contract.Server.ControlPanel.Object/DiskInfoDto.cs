/*
 * Describes one disk location by id, path, user name, password and device type; PathMap wraps it
 * with an index.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class DiskInfoDto
    {
        public string Id { get; set; }
        public string Path { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public DeviceType Type { get; set; }
    }
}

/*
 * Describes an export location as strings: id, name, path, user name, password, description and
 * farm. Each is null until assigned.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.ExportLocation.Object
{
    public class ExportLocationDto
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string Description { get; set; }

        public string Farm { get; set; }
    }
}

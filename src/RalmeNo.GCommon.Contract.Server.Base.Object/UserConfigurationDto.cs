/*
 * A named configuration entry whose content is a single Configuration string. An unset Type
 * defaults to UserConfirm.
 */
namespace RalmeNo.GCommon.Contract.Server.Base.Object
{
    public class UserConfigurationDto
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Configuration { get; set; }

        public ConfigurationType Type { get; set; }
    }
}

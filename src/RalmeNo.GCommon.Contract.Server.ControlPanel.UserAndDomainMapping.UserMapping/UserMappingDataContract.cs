/*
 * User mapping identified by id and name.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.UserMapping
{
    public class UserMappingDataContract
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}

/*
 * Domain mapping identified by id and name.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.DomainMapping
{
    public class DomainMappingDataContract
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}

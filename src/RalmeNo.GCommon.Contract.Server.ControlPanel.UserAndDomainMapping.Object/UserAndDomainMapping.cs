/*
 * Pairs one user mapping with one domain mapping; GetUserAndDomainMapping returns this pair for a
 * user mapping id and a domain mapping id.
 */
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.DomainMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.UserMapping;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.Object
{
    public class UserAndDomainMapping
    {
        public UserMappingDataContract UserMapping { get; set; }

        public DomainMappingDataContract DomainMapping { get; set; }
    }
}

/*
 * Declares parallel reads for user mappings and domain mappings, each with a get-all, a get-by-id
 * and a name-and-id listing. One further method takes one id of each kind and returns a combined
 * UserAndDomainMapping.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.DomainMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.UserMapping;

namespace RalmeNo.ControlPanel.Service.UserAndDomainMapping
{
    public interface IDomainAndUserStubService
    {
        List<UserMappingDataContract> GetAllUserMappings();

        UserMappingDataContract GetUserMapping(string id);

        List<NameAndIdDto> LoadUMNameAndIds();

        List<DomainMappingDataContract> GetAllDoaminMappings();

        DomainMappingDataContract GetDomainMapping(string id);

        List<NameAndIdDto> LoadDMNameAndIds();

        /// <summary>
        /// The return type is fully qualified because inside this namespace the simple name
        /// UserAndDomainMapping resolves to the enclosing namespace, not to the type.
        /// </summary>
        RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.Object.UserAndDomainMapping GetUserAndDomainMapping(string userMappingId, string domainMappingId);
    }
}

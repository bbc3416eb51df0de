/*
 * WCF contract for reading user mappings and domain mappings. Each kind can be listed in full,
 * fetched by id, or listed as name and id pairs, and one call returns a user mapping and a domain
 * mapping together.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.DomainMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.UserMapping;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping
{
    [ServiceContract]
    public interface IMUserMappingService
    {
        [OperationContract]
        List<UserMappingDataContract> GetAllUserMappings();

        [OperationContract]
        UserMappingDataContract GetUserMapping(string id);

        [OperationContract]
        List<NameAndIdDto> LoadUMNameAndIds();

        [OperationContract]
        List<DomainMappingDataContract> GetAllDoaminMappings();

        [OperationContract]
        DomainMappingDataContract GetDomainMapping(string id);

        [OperationContract]
        List<NameAndIdDto> LoadDMNameAndIds();

        /// <summary>
        /// The class name matches the enclosing UserAndDomainMapping namespace, so a short name
        /// would bind to that namespace; the full name selects the class.
        /// </summary>
        [OperationContract]
        RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.Object.UserAndDomainMapping GetUserAndDomainMapping(string userMappingId, string domainMappingId);
    }
}

/*
 * WCF contract for column mappings: one returned as a generic ProfileDto by id, and all of them
 * listed as name and id pairs.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.ColumnMapping
{
    [ServiceContract]
    public interface IMColumnMappingService
    {
        [OperationContract]
        ProfileDto GetMappingById(string id);

        [OperationContract]
        List<NameAndIdDto> LoadMappingNameAndId();
    }
}

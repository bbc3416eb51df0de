/*
 * WCF contract for content type mappings. The lookup wraps its id in a request object and returns
 * a response object, and the listing returns name and id pairs.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.ContentTypeMapping.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.ContentTypeMapping
{
    [ServiceContract]
    public interface IMContentTypeMappingService
    {
        [OperationContract]
        ContentMappingResponse GetMappingById(ContentMappingRequest request);

        [OperationContract]
        List<NameAndIdDto> GetAllMappingNameAndId();
    }
}

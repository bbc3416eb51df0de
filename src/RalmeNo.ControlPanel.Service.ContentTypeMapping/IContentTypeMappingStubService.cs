/*
 * Looks a mapping up through a request object that yields a response object, and lists all
 * mappings as name and id pairs.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.ContentTypeMapping.Object;

namespace RalmeNo.ControlPanel.Service.ContentTypeMapping
{
    public interface IContentTypeMappingStubService
    {
        ContentMappingResponse GetMappingById(ContentMappingRequest request);

        List<NameAndIdDto> GetAllMappingNameAndId();
    }
}

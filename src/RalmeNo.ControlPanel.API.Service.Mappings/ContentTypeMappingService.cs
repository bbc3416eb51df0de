/*
 * Exposes content type mappings for reading only through the IMContentTypeMappingService contract.
 * It offers a lookup that takes a request object and returns a response object rather than using a
 * bare id, plus a list of all mapping names and ids. Both forward to the injected stubService,
 * whose property name is lower case, and return its result as is.
 */
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.ContentTypeMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.ContentTypeMapping.Object;
using RalmeNo.ControlPanel.Service.ContentTypeMapping;
using System.Collections.Generic;
using System.ServiceModel.Activation;

namespace RalmeNo.ControlPanel.API.Service.Mappings
{
    public class ContentTypeMappingService : IMContentTypeMappingService
    {
        public IContentTypeMappingStubService stubService { get; set; }

        /// <summary>
        /// 通过ID获取Content Type Map对象
        /// </summary>
        /// <param name="request">request</param>
        /// <returns>Content Type Map对象</returns>
        public ContentMappingResponse GetMappingById(ContentMappingRequest request)
        {
            return stubService.GetMappingById(request);
        }

        /// <summary>
        /// 获取所有Content Type Map信息
        /// </summary>
        /// <returns>Content Type Map名称和Id集合</returns>
        public List<NameAndIdDto> GetAllMappingNameAndId()
        {
            return stubService.GetAllMappingNameAndId();
        }
    }
}

/*
 * WCF contract that loads one template mapping by id, or the name and id of every template mapping
 * as NameAndIdDto entries.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.TemplateMapping.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.TemplateMapping
{
    [ServiceContract]
    public interface IMTemplateMappingService
    {
        [OperationContract]
        TemplateMappingContract LoadTemplateMappingById(string id);

        [OperationContract]
        List<NameAndIdDto> LoadTemplateMappingNameAndId();
    }
}

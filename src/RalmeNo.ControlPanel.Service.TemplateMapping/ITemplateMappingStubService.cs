/*
 * Declares two template mapping reads: a full TemplateMappingContract by string id, and a list of
 * NameAndIdDto pairs that carry only id and name.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.TemplateMapping.Object;

namespace RalmeNo.ControlPanel.Service.TemplateMapping
{
    public interface ITemplateMappingStubService
    {
        TemplateMappingContract LoadTemplateMappingById(string id);

        List<NameAndIdDto> LoadTemplateMappingNameAndId();
    }
}

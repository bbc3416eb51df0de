/*
 * WCF contract for language mappings: one by id, all of them as LanguageMappingDto, or all as
 * NameAndIdDto pairs. Both list forms carry the same id and name fields.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LanguageMapping.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.LanguageMapping
{
    [ServiceContract]
    public interface IMLanguageMappingService
    {
        [OperationContract]
        LanguageMappingDto GetMappingById(string id);

        [OperationContract]
        List<LanguageMappingDto> GetAllLanguageMappings();

        [OperationContract]
        List<NameAndIdDto> GetAllLanguageMappingNameAndId();
    }
}

/*
 * Reads language mappings one by id or all at once, and lists them as name and id pairs.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LanguageMapping.Object;

namespace RalmeNo.ControlPanel.Service.LanguageMapping
{
    public interface ILanguageMappingStubService
    {
        LanguageMappingDto GetMappingById(string id);

        List<LanguageMappingDto> GetAllLanguageMappings();

        List<NameAndIdDto> GetAllLanguageMappingNameAndId();
    }
}

/*
 * Serves language-mapping lookups by id, as a full list, or as name-and-id pairs, forwarding each
 * call unchanged to StubService, which must be assigned before any method is called.
 */
using System.Collections.Generic;
using System.ServiceModel;

using RalmeNo.GCommon.Contract.Server.ControlPanel.LanguageMapping;

using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LanguageMapping.Object;
using RalmeNo.ControlPanel.Service.LanguageMapping;

namespace RalmeNo.ControlPanel.API.Service.Mappings
{
	public class LanguageMappingService : IMLanguageMappingService
	{
		#region IMLanguageMappingService 成员

		public ILanguageMappingStubService StubService { get; set; }

		public LanguageMappingDto GetMappingById(string id)
		{
			return StubService.GetMappingById(id);
		}

		public List<LanguageMappingDto> GetAllLanguageMappings()
		{
			return StubService.GetAllLanguageMappings();
		}

		/// <summary>
		/// Returns name-and-id pairs rather than full mapping objects, for callers that only need
		/// to list or pick a mapping.
		/// </summary>
		public List<NameAndIdDto> GetAllLanguageMappingNameAndId()
		{
			return StubService.GetAllLanguageMappingNameAndId();
		}

		#endregion
	}
}

/*
 * Serves template-mapping lookups, one mapping by id or all mappings as name-and-id pairs, by
 * passing each call straight to StubService, which must be set before first use.
 */
using System.Collections.Generic;
using System.ServiceModel;

using RalmeNo.GCommon.Contract.Server.ControlPanel.TemplateMapping;

using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.TemplateMapping.Object;
using RalmeNo.ControlPanel.Service.TemplateMapping;

namespace RalmeNo.ControlPanel.API.Service.Mappings
{
	public class TemplateMappingService : IMTemplateMappingService
	{
		public ITemplateMappingStubService StubService { get; set; }
		#region IMTemplateMappingService 成员
		public TemplateMappingContract LoadTemplateMappingById(string id)
		{
			return StubService.LoadTemplateMappingById(id);
		}

		public List<NameAndIdDto> LoadTemplateMappingNameAndId()
		{
			return StubService.LoadTemplateMappingNameAndId();
		}

		#endregion
	}
}

/*
 * Serves user-mapping and domain-mapping lookups, plus a combined user-and-domain lookup, by
 * forwarding each call with its arguments unchanged to StubService and returning its result as is.
 * StubService is assigned from outside through its setter and must be set before any method runs,
 * because every method dereferences it without a null check.
 */
using System.Collections.Generic;
using System.ServiceModel;

using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.DomainMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.UserMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.Object;

using RalmeNo.GCommon.Contract.CentralAdmin.Object;

using RalmeNo.ControlPanel.Service.UserAndDomainMapping;

namespace RalmeNo.ControlPanel.API.Service.Mappings
{
	public class DomainAndUserService : IMUserMappingService
	{
		public IDomainAndUserStubService StubService { get; set; }

		#region IMUserMappingService 成员

		public List<UserMappingDataContract> GetAllUserMappings()
		{
			return StubService.GetAllUserMappings();
		}

		public UserMappingDataContract GetUserMapping(string id)
		{
			return StubService.GetUserMapping(id);
		}

		public List<NameAndIdDto> LoadUMNameAndIds()
		{
			return StubService.LoadUMNameAndIds();
		}

		#endregion

		#region IMDomainMappingService 成员

		public List<DomainMappingDataContract> GetAllDoaminMappings()
		{
			return StubService.GetAllDoaminMappings();
		}

		public DomainMappingDataContract GetDomainMapping(string id)
		{
			return StubService.GetDomainMapping(id);
		}

		public List<NameAndIdDto> LoadDMNameAndIds()
		{
			return StubService.LoadDMNameAndIds();
		}

		#endregion

		/// <summary>
		/// Takes one id of each kind and returns a single combined object; resolving the two ids
		/// and pairing them is left entirely to the stub.
		/// </summary>
		public UserAndDomainMapping GetUserAndDomainMapping(string userMappingId, string domainMappingId)
		{
			return StubService.GetUserAndDomainMapping(userMappingId, domainMappingId);
		}
	}
}

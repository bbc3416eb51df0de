/*
 * Declares agent group queries and deletion. A class in the scanned service assembly that
 * implements it passes the host's interface test, because this namespace starts with RalmeNo, and
 * the host then sets matching properties to that object.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlPanel.Service.AgentGroups
{
    public interface IAgentGroupStubService
    {
        ServiceDto GetSingleAgentByAgentGroupId(string agentGroupId);

        ServiceGroupDto GetDefaultAgentGroupByFarmId(string farmId);

        bool IsAgentGroupInUse(List<string> ids);

        List<ServiceGroupDto> GetAgentGroupsByAgentId(string id);

        /// <summary>
        /// Accepts any sequence of agent ids, such as an array, unlike IsAgentGroupInUse, which
        /// needs a List.
        /// </summary>
        bool NeedToShowWarning(IEnumerable<string> agentIds);

        Result DeleteAgentGroupByDto(ServiceGroupDto dto);

        List<ServiceGroupDto> GetAllAgentGroups();

        List<ServiceGroupDto> GetInstalledSPAgentGroups();

        List<ServiceGroupDto> GetSPAgentGroupsByFarmIdAndAgentType(string farmId, List<string> agentTypes);

        List<ServiceGroupDto> GetSPAgentGroupsByAgentType(List<string> agentTypes);

        List<ServiceGroupDto> GetAvailableSPAgentGroups();

        ServiceGroupDto GetAgentGroupById(string id);

        ServiceGroupDto GetAgentGroupByName(string name);

        List<ServiceGroupDto> GetAgentGroupByFarmId(string farmId);

        /// <summary>
        /// The group type is an int here, while the agent-type methods filter by a list of type
        /// names.
        /// </summary>
        List<ServiceGroupDto> GetAgentGroupByFarmIdAndType(string farmId, int groupType);

        List<ServiceGroupDto> GetBPOSAgentGroups();

        List<ServiceDto> GetAvailableAgentsByGroupId(string groupId);

        List<ServiceDto> GetAvailableAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes);

        List<ServiceDto> GetAvailableBposAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes);

        List<ServiceDto> GetUsableAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes);

        List<ServiceDto> GetUsableBposAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes);
    }
}

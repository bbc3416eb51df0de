/*
 * WCF contract for agent groups. Groups are read by id, name, farm, farm and type, agent id, or
 * agent types, including default, installed, available and BPOS subsets. One call deletes a group
 * from its dto, and others check whether groups are in use or whether a warning is needed. The
 * rest resolve groups to agents: a single agent, or a group's available or usable agents,
 * optionally narrowed by agent type, with separate Bpos variants.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel
{
    [ServiceContract]
    public interface IMAgentGroupService
    {
        [OperationContract]
        ServiceDto GetSingleAgentByAgentGroupId(string agentGroupId);

        [OperationContract]
        ServiceGroupDto GetDefaultAgentGroupByFarmId(string farmId);

        /// <summary>
        /// Takes a list of group ids and answers with one bool for the whole set, not one per id.
        /// </summary>
        [OperationContract]
        bool IsAgentGroupInUse(List<string> ids);

        [OperationContract]
        List<ServiceGroupDto> GetAgentGroupsByAgentId(string id);

        [OperationContract]
        bool NeedToShowWarning(IEnumerable<string> agentIds);

        /// <summary>
        /// Takes the whole group dto rather than an id, and returns a Result object instead of a
        /// bool.
        /// </summary>
        [OperationContract]
        Result DeleteAgentGroupByDto(ServiceGroupDto dto);

        [OperationContract]
        List<ServiceGroupDto> GetAllAgentGroups();

        [OperationContract]
        List<ServiceGroupDto> GetInstalledSPAgentGroups();

        /// <summary>
        /// agentTypes is a list, so one call can cover several agent types.
        /// </summary>
        [OperationContract]
        List<ServiceGroupDto> GetSPAgentGroupsByFarmIdAndAgentType(string farmId, List<string> agentTypes);

        [OperationContract]
        List<ServiceGroupDto> GetSPAgentGroupsByAgentType(List<string> agentTypes);

        [OperationContract]
        List<ServiceGroupDto> GetAvailableSPAgentGroups();

        [OperationContract]
        ServiceGroupDto GetAgentGroupById(string id);

        [OperationContract]
        ServiceGroupDto GetAgentGroupByName(string name);

        [OperationContract]
        List<ServiceGroupDto> GetAgentGroupByFarmId(string farmId);

        [OperationContract]
        List<ServiceGroupDto> GetAgentGroupByFarmIdAndType(string farmId, int groupType);

        [OperationContract]
        List<ServiceGroupDto> GetBPOSAgentGroups();

        [OperationContract]
        List<ServiceDto> GetAvailableAgentsByGroupId(string groupId);

        [OperationContract]
        List<ServiceDto> GetAvailableAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes);

        [OperationContract]
        List<ServiceDto> GetAvailableBposAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes);

        [OperationContract]
        List<ServiceDto> GetUsableAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes);

        [OperationContract]
        List<ServiceDto> GetUsableBposAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes);
    }
}

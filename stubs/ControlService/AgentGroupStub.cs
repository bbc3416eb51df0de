// Stand-in for the Control Service's agent groups and the agents a job may use: groups (Type: SharePoint or
// BPOS) from the records; a group is in use while a job's context names it.
using System.Collections.Generic;
using System.Linq;
using RalmeNo.ControlPanel.Service.AgentGroups;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlService.Stub
{
    public class AgentGroupStub : IAgentGroupStubService, IAgentUseJobStubController
    {
        public const int SharePoint = 0;

        public const int Bpos = 1;

        private readonly ControlServiceRecords records;

        public AgentGroupStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        private List<ServiceGroupDto> Groups(int type, IEnumerable<string> agentTypes, bool available = false, bool installed = false)
        {
            return records.Find<ServiceGroupDto>(g => g.Type == type && Agents(g.Id, agentTypes, available).Any(a => !installed || a.State == ServiceState.Installed));
        }

        private List<ServiceDto> Agents(string groupId, IEnumerable<string> agentTypes, bool available, bool online = false, int? groupType = null)
        {
            ServiceGroupDto group = records.First<ServiceGroupDto>(g => g.Id == groupId && (groupType == null || g.Type == groupType));
            return records.Find<ServiceDto>(a => group != null && group.AgentIds.Contains(a.Id) && (agentTypes == null || agentTypes.Contains(a.AgentType))
                                                 && (!available || AgentStub.IsAvailable(a)) && (!online || a.State == ServiceState.Online));
        }

        public ServiceDto GetSingleAgentByAgentGroupId(string agentGroupId)
        {
            return GetAvailableAgentsByGroupId(agentGroupId).FirstOrDefault();
        }

        public ServiceGroupDto GetDefaultAgentGroupByFarmId(string farmId)
        {
            return records.First<ServiceGroupDto>(g => g.FarmId == farmId && g.IsDefault);
        }

        public bool IsAgentGroupInUse(List<string> ids)
        {
            return records.All<JobContextDto>().Any(c => c.Content != null && ids.Any(c.Content.Contains));
        }

        public List<ServiceGroupDto> GetAgentGroupsByAgentId(string id)
        {
            return records.Find<ServiceGroupDto>(g => g.AgentIds.Contains(id));
        }

        public bool NeedToShowWarning(IEnumerable<string> agentIds)
        {
            return agentIds.Any(id => GetAgentGroupsByAgentId(id).Count > 0);
        }

        public Result DeleteAgentGroupByDto(ServiceGroupDto dto)
        {
            return new Result { Success = !IsAgentGroupInUse(new List<string> { dto.Id }) && records.Remove<ServiceGroupDto>(g => g.Id == dto.Id) > 0 };
        }

        public List<ServiceGroupDto> GetAllAgentGroups()
        {
            return records.All<ServiceGroupDto>();
        }

        public List<ServiceGroupDto> GetInstalledSPAgentGroups()
        {
            return Groups(SharePoint, null, installed: true);
        }

        public List<ServiceGroupDto> GetSPAgentGroupsByFarmIdAndAgentType(string farmId, List<string> agentTypes)
        {
            return GetSPAgentGroupsByAgentType(agentTypes).FindAll(g => g.FarmId == farmId);
        }

        public List<ServiceGroupDto> GetSPAgentGroupsByAgentType(List<string> agentTypes)
        {
            return Groups(SharePoint, agentTypes);
        }

        public List<ServiceGroupDto> GetAvailableSPAgentGroups()
        {
            return Groups(SharePoint, null, available: true);
        }

        public ServiceGroupDto GetAgentGroupById(string id)
        {
            return records.First<ServiceGroupDto>(g => g.Id == id);
        }

        public ServiceGroupDto GetAgentGroupByName(string name)
        {
            return records.First<ServiceGroupDto>(g => g.Name == name);
        }

        public List<ServiceGroupDto> GetAgentGroupByFarmId(string farmId)
        {
            return records.Find<ServiceGroupDto>(g => g.FarmId == farmId);
        }

        public List<ServiceGroupDto> GetAgentGroupByFarmIdAndType(string farmId, int groupType)
        {
            return records.Find<ServiceGroupDto>(g => g.FarmId == farmId && g.Type == groupType);
        }

        public List<ServiceGroupDto> GetBPOSAgentGroups()
        {
            return records.Find<ServiceGroupDto>(g => g.Type == Bpos);
        }

        public List<ServiceDto> GetAvailableAgentsByGroupId(string groupId)
        {
            return Agents(groupId, null, true);
        }

        public List<ServiceDto> GetAvailableAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes)
        {
            return Agents(groupId, agentTypes, true, false, SharePoint);
        }

        public List<ServiceDto> GetAvailableBposAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes)
        {
            return Agents(groupId, agentTypes, true, false, Bpos);
        }

        public List<ServiceDto> GetUsableAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes)
        {
            return Agents(groupId, agentTypes, true, true, SharePoint);
        }

        public List<ServiceDto> GetUsableBposAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes)
        {
            return Agents(groupId, agentTypes, true, true, Bpos);
        }

        public List<ServiceDto> FilterAgent(List<ServiceDto> agents, FilterMode filterMode)
        {
            List<string> usable = records.Find<ServiceDto>(a => a.Type == ServiceType.Agent && AgentStub.IsAvailable(a)).Select(a => a.Id).ToList();
            return agents.FindAll(a => usable.Contains(a.Id) == (filterMode == FilterMode.Contains));
        }
    }
}

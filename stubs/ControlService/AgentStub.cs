// Stand-in for the Control Service's agent manager and log collector: agents (services of type Agent) and farms
// from the records; licence questions answer unlicensed.
using System;
using System.Collections.Generic;
using System.Linq;
using RalmeNo.Common.Util;
using RalmeNo.ControlPanel.Service.Monitor;
using RalmeNo.GCommon.Contract.AveLicense;
using RalmeNo.GCommon.Contract.Server.Common.LogCollector;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Tree.Object;

namespace RalmeNo.ControlService.Stub
{
    public class AgentStub : IAgentStubService, ILogCollector
    {
        private readonly ControlServiceRecords records;

        public AgentStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public static bool IsAvailable(ServiceDto agent)
        {
            return agent.Status != ServiceActive.NotAvailable;
        }

        private List<ServiceDto> Agents(Func<ServiceDto, bool> match)
        {
            return records.Find<ServiceDto>(s => s.Type == ServiceType.Agent && match(s));
        }

        private List<ServiceDto> Query(AgentQueryDto query)
        {
            return Agents(a => (query.Name == null || a.Name == query.Name) && (query.FarmId == null || a.FarmId == query.FarmId)
                               && (query.AgentType == null || a.AgentType == query.AgentType));
        }

        private IList<FarmDto> Farms(Func<ServiceDto, bool> agentMatch)
        {
            List<string> farmIds = Agents(agentMatch).Select(a => a.FarmId).ToList();
            return records.Find<FarmDto>(f => farmIds.Contains(f.Id));
        }

        public RegisterResult Register(ServiceDto agentInfo)
        {
            agentInfo.Id = agentInfo.Id ?? Guid.NewGuid().ToString();
            agentInfo.Type = ServiceType.Agent;
            records.Replace<ServiceDto>(s => s.Id == agentInfo.Id, agentInfo);
            return new RegisterResult { ServiceID = agentInfo.Id };
        }

        public void AgentControl(AgentQueryDto queryDto, AgentControlOperations control)
        {
            Query(queryDto).ForEach(a => a.Status = control == AgentControlOperations.Enable ? ServiceActive.Enable : ServiceActive.NotAvailable);
        }

        public void AgentConfig(AgentQueryDto queryDto, AgentConfigInfo configInfo)
        {
            Query(queryDto).ForEach(a => a.AgentType = configInfo.AgentType);
        }

        public ServiceDto GetAgent(AgentQueryDto queryDto)
        {
            return Query(queryDto).FirstOrDefault();
        }

        public IList<ServiceDto> GetAgentForList(AgentQueryDto queryDto)
        {
            return Query(queryDto);
        }

        public IList<ServiceDto> GetAllAgents()
        {
            return Agents(a => true);
        }

        public void UpdateAgentLoadInfo(ServiceDto agentDto)
        {
            records.Replace<ServiceDto>(s => s.Id == agentDto.Id, agentDto);
        }

        public ServiceDto GetAgentById(string id)
        {
            return Agents(a => a.Id == id).FirstOrDefault();
        }

        public IList<ServiceDto> GetAgentsByFarm(string farmId)
        {
            return Agents(a => a.FarmId == farmId);
        }

        public IList<ServiceDto> GetAgentsByFarmIdAndAgentType(string farmId, string agentType)
        {
            return Agents(a => a.FarmId == farmId && a.AgentType == agentType);
        }

        public IList<ServiceDto> GetAgentsByStatus(ServiceState[] status, bool include)
        {
            return Agents(a => status.Contains(a.State) == include);
        }

        public IList<ServiceDto> GetAvailableAgents()
        {
            return Agents(IsAvailable);
        }

        public IList<ServiceDto> GetAvailableAgentsByFarmId(string farmId)
        {
            return Agents(a => IsAvailable(a) && a.FarmId == farmId);
        }

        public ServiceDto GetAvailableAgentByFarmId(string farmId)
        {
            return GetAvailableAgentsByFarmId(farmId).FirstOrDefault();
        }

        public IList<ServiceDto> GetAgentsByAgentType(string type)
        {
            return Agents(a => a.AgentType == type);
        }

        public IList<ServiceDto> GetActiveAgentsByFarmIDAndAgentType(ServiceState state, ServiceActive active, string farmId, string agentType)
        {
            return Agents(a => a.State == state && a.Status == active && a.FarmId == farmId && a.AgentType == agentType);
        }

        public IList<ServiceDto> GetAvailableAgentsByFarmIdAndAgentType(string farmId, string agentType)
        {
            return Agents(a => IsAvailable(a) && a.FarmId == farmId && a.AgentType == agentType);
        }

        public IList<FarmDto> GetAvailableFarmsByAgentType(string agentType)
        {
            return Farms(a => IsAvailable(a) && a.AgentType == agentType);
        }

        public IList<ServiceDto> GetAvailableAgentsByIdArray(string[] agentIds)
        {
            return Agents(a => IsAvailable(a) && agentIds.Contains(a.Id));
        }

        public IList<ServiceDto> GetInstalledAgents()
        {
            return Agents(a => a.State == ServiceState.Installed);
        }

        public IList<FarmDto> GetAvailableFarms()
        {
            return Farms(IsAvailable);
        }

        public ServiceDto GetAgentByHost(string host)
        {
            return Agents(a => string.Equals(a.Address, host, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
        }

        public FarmDto GetFarmByAgentName(string agentName)
        {
            return Farms(a => a.Name == agentName).FirstOrDefault();
        }

        public ServiceDto GetAgentByName(string agentName)
        {
            return Agents(a => a.Name == agentName).FirstOrDefault();
        }

        public FarmDto GetFarmByHost(string host)
        {
            return Farms(a => string.Equals(a.Address, host, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
        }

        public void UninstallAgent(string agentName, string address)
        {
            records.Remove<ServiceDto>(s => s.Type == ServiceType.Agent && s.Name == agentName && s.Address == address);
        }

        public bool ValidateAgentPassphrase(byte[] passphraseHash)
        {
            return ManagerStub.IsPassphrase(passphraseHash);
        }

        public ValidateResult ValidateAgentAddress(ServiceDto agent)
        {
            bool taken = Agents(a => a.Address == agent.Address && a.Id != agent.Id).Any();
            return new ValidateResult { Valid = !taken && WebUtil.CanFindMachine(agent.Address) };
        }

        public IList<ServiceDto> GetLatestAvailableAgentsByFarmRole(FarmRoles roles)
        {
            List<string> farmIds = records.Find<FarmDto>(f => f.Role == roles).Select(f => f.Id).ToList();
            List<ServiceDto> agents = Agents(a => IsAvailable(a) && farmIds.Contains(a.FarmId));
            Version latest = agents.Select(a => new Version(a.Version)).DefaultIfEmpty().Max();
            return agents.Where(a => new Version(a.Version) == latest).ToList();
        }

        public List<string> GetAllLicensedAgentTypes(bool isBpos, object license)
        {
            return new List<string>();
        }

        public List<ServiceDto> GetAvailableBposAgents()
        {
            List<string> bposIds = records.Find<ServiceGroupDto>(g => g.Type == AgentGroupStub.Bpos).SelectMany(g => g.AgentIds).ToList();
            return Agents(a => IsAvailable(a) && bposIds.Contains(a.Id));
        }

        public IList<ServiceDto> GetAllAvailableAgentsByFarmIdAndAgentType(SPTreeNodeDto node, string agentType)
        {
            return GetAvailableAgentsByFarmIdAndAgentType(node.FarmId, agentType);
        }

        public FarmDto GetFarmByFarmName(string farmName)
        {
            return records.First<FarmDto>(f => f.Name == farmName);
        }

        public void ExpiredLicense(List<ModuleName> moduleName)
        {
            moduleName.ForEach(records.Add);
        }

        public bool IsMatchControlVersion(ServiceDto agentInfo)
        {
            return records.Find<ServiceDto>(s => s.Type == ServiceType.ControlService).Any(s => s.Version == agentInfo.Version);
        }

        public void SaveLog(PersistentLogDto log)
        {
            records.Add(log);
        }
    }
}

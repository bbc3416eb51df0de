/*
 * Declares agent and farm registration, control and lookup operations; the host resolves
 * properties of this type by assignability among its created objects.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.AveLicense;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Tree.Object;

namespace RalmeNo.ControlPanel.Service.Monitor
{
    public interface IAgentStubService
    {
        RegisterResult Register(ServiceDto agentInfo);

        void AgentControl(AgentQueryDto queryDto, AgentControlOperations control);

        void AgentConfig(AgentQueryDto queryDto, AgentConfigInfo configInfo);

        ServiceDto GetAgent(AgentQueryDto queryDto);

        /// <summary>
        /// Returns IList: callers that add items should copy the result first, since an array also
        /// satisfies IList and rejects Add.
        /// </summary>
        IList<ServiceDto> GetAgentForList(AgentQueryDto queryDto);

        IList<ServiceDto> GetAllAgents();

        void UpdateAgentLoadInfo(ServiceDto agentDto);

        ServiceDto GetAgentById(string id);

        IList<ServiceDto> GetAgentsByFarm(string farmId);

        /// <summary>
        /// Both arguments are strings, so swapping farm id and agent type still compiles.
        /// </summary>
        IList<ServiceDto> GetAgentsByFarmIdAndAgentType(string farmId, string agentType);

        IList<ServiceDto> GetAgentsByStatus(ServiceState[] status, bool include);

        IList<ServiceDto> GetAvailableAgents();

        IList<ServiceDto> GetAvailableAgentsByFarmId(string farmId);

        ServiceDto GetAvailableAgentByFarmId(string farmId);

        IList<ServiceDto> GetAgentsByAgentType(string type);

        IList<ServiceDto> GetActiveAgentsByFarmIDAndAgentType(ServiceState state, ServiceActive active, string farmId, string agentType);

        IList<ServiceDto> GetAvailableAgentsByFarmIdAndAgentType(string farmId, string agentType);

        IList<FarmDto> GetAvailableFarmsByAgentType(string agentType);

        IList<ServiceDto> GetAvailableAgentsByIdArray(string[] agentIds);

        IList<ServiceDto> GetInstalledAgents();

        IList<FarmDto> GetAvailableFarms();

        ServiceDto GetAgentByHost(string host);

        FarmDto GetFarmByAgentName(string agentName);

        ServiceDto GetAgentByName(string agentName);

        FarmDto GetFarmByHost(string host);

        void UninstallAgent(string agentName, string address);

        /// <summary>
        /// Takes a hash of the passphrase as bytes, not the passphrase text.
        /// </summary>
        bool ValidateAgentPassphrase(byte[] passphraseHash);

        ValidateResult ValidateAgentAddress(ServiceDto agent);

        IList<ServiceDto> GetLatestAvailableAgentsByFarmRole(FarmRoles roles);

        /// <summary>
        /// The license is typed object, so any value compiles here, null included.
        /// </summary>
        List<string> GetAllLicensedAgentTypes(bool isBpos, object license);

        List<ServiceDto> GetAvailableBposAgents();

        /// <summary>
        /// Takes a tree node rather than a farm id, alongside the agent type.
        /// </summary>
        IList<ServiceDto> GetAllAvailableAgentsByFarmIdAndAgentType(SPTreeNodeDto node, string agentType);

        FarmDto GetFarmByFarmName(string farmName);

        void ExpiredLicense(List<ModuleName> moduleName);

        bool IsMatchControlVersion(ServiceDto agentInfo);
    }
}

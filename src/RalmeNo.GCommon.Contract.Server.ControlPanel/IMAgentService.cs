/*
 * WCF contract for agent registration, control and lookup. An agent registers with its ServiceDto
 * and receives a RegisterResult. Further calls update load info, validate a passphrase, an address
 * or a version match, and save a log. Agents can be enabled, disabled, configured or uninstalled.
 * Most remaining calls look up agents or farms by id, name, host, farm, type, state or
 * availability, and a few handle licensed agent types, expired modules and module display names.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.AveLicense;
using RalmeNo.GCommon.Contract.AveModuleContract;
using RalmeNo.GCommon.Contract.Server.Common.LogCollector;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Tree.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel
{
    [ServiceContract]
    public interface IMAgentService
    {
        /// <summary>
        /// Takes the agent's own ServiceDto and returns a RegisterResult holding a crypto mode, key
        /// bytes, an encryption profile and a service ID.
        /// </summary>
        [OperationContract]
        RegisterResult Register(ServiceDto agentInfo);

        /// <summary>
        /// AgentControl and AgentConfig both take an AgentQueryDto of name, farm id and agent type,
        /// with either an AgentControlOperations value or an AgentConfigInfo.
        /// </summary>
        [OperationContract]
        void AgentControl(AgentQueryDto queryDto, AgentControlOperations control);

        [OperationContract]
        void AgentConfig(AgentQueryDto queryDto, AgentConfigInfo configInfo);

        [OperationContract]
        ServiceDto GetAgent(AgentQueryDto queryDto);

        /// <summary>
        /// Takes the same AgentQueryDto as GetAgent, but returns an IList instead of a single
        /// ServiceDto.
        /// </summary>
        [OperationContract]
        IList<ServiceDto> GetAgentForList(AgentQueryDto queryDto);

        [OperationContract]
        IList<ServiceDto> GetAllAgents();

        [OperationContract]
        void UpdateAgentLoadInfo(ServiceDto agentDto);

        [OperationContract]
        ServiceDto GetAgentById(string ID);

        [OperationContract]
        IList<ServiceDto> GetAgentsByFarm(string farmID);

        [OperationContract]
        IList<ServiceDto> GetAgentsByFarmIdAndAgentType(string farmId, string agentType);

        [OperationContract]
        IList<ServiceDto> GetAgentsByStatus(ServiceState[] status, bool include);

        [OperationContract]
        IList<ServiceDto> GetAvailableAgents();

        [OperationContract]
        IList<ServiceDto> GetAvailableAgentsByFarmId(string farmId);

        /// <summary>
        /// Returns one ServiceDto for a farm, whereas GetAvailableAgentsByFarmId returns a list.
        /// </summary>
        [OperationContract]
        ServiceDto GetAvailableAgentByFarmId(string farmId);

        [OperationContract]
        IList<ServiceDto> GetAgentsByAgentType(string type);

        /// <summary>
        /// Takes one value from each of ServiceState (Installed, Online) and ServiceActive (Enable,
        /// Active, NotAvailable), together with a farm id and an agent type.
        /// </summary>
        [OperationContract]
        IList<ServiceDto> GetActiveAgentsByFarmIDAndAgentType(ServiceState state, ServiceActive active, string farmId, string agentType);

        [OperationContract]
        IList<ServiceDto> GetAvailableAgentsByFarmIdAndAgentType(string farmId, string agentType);

        [OperationContract]
        IList<FarmDto> GetAvailableFarmsByAgentType(string agentType);

        [OperationContract]
        IList<ServiceDto> GetAvailableAgentsByIdArray(string[] agentIds);

        [OperationContract]
        IList<ServiceDto> GetInstalledAgents();

        [OperationContract]
        IList<FarmDto> GetAvailableFarms();

        [OperationContract]
        ServiceDto GetAgentByHost(string host);

        [OperationContract]
        FarmDto GetFarmByAgentName(string agentName);

        [OperationContract]
        ServiceDto GetAgentByName(string agentName);

        [OperationContract]
        FarmDto GetFarmByHost(string host);

        [OperationContract]
        void UninstallAgent(string agentName, string address);

        [OperationContract]
        bool ValidateAgentPassphrase(byte[] passphraseHash);

        [OperationContract]
        ValidateResult ValidateAgentAddress(ServiceDto agent);

        [OperationContract]
        IList<ServiceDto> GetLatestAvailableAgentsByFarmRole(FarmRoles roles);

        [OperationContract]
        List<string> GetAllLicensedAgentTypes(bool isBpos);

        [OperationContract]
        List<ServiceDto> GetAvailableBposAgents();

        [OperationContract]
        IList<ServiceDto> GetAllAvailableAgentsByFarmIdAndAgentType(SPTreeNodeDto node, string agentType);

        [OperationContract]
        FarmDto GetFarmByFarmName(string farmName);

        [OperationContract]
        void ExpiredLicense(List<ModuleName> moduleName);

        /// <summary>
        /// Returns a string-to-string dictionary covering the module display names, whereas
        /// GetModuleDisplayName returns one display name for an AveModule.
        /// </summary>
        [OperationContract]
        Dictionary<string, string> GetAllModuleDisplayNames();

        [OperationContract]
        string GetModuleDisplayName(AveModule module);

        [OperationContract]
        bool IsMatchControlVersion(ServiceDto agentInfo);

        [OperationContract]
        void SaveLog(PersistentLogDto log);
    }
}

/*
 * Exposes agent and farm operations: registering and uninstalling agents, controlling and
 * configuring them, querying them by id, name, host, farm, type or state, validating passphrases
 * and addresses, and license handling. Almost every method passes its arguments to
 * AgentStubService and returns its result unchanged; SaveLog goes to logCollector instead, and the
 * module display-name methods do their own work. Those methods build a map from module name to
 * localized label, look each module up in it, and fall back to the raw module name when no label
 * exists. Both injected properties must be set before use.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;

using RalmeNo.GCommon.Contract.AveLicense;
using RalmeNo.GCommon.Contract.AveModuleContract;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.Audit;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Common.LogCollector;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

using RalmeNo.ControlPanel.API.I18N;

using RalmeNo.Common.Audit.Util;
using RalmeNo.Common.Description.Util;
using RalmeNo.Common.Util;

using RalmeNo.ControlPanel.Service.Monitor;

namespace RalmeNo.ControlPanel.Service
{
	/// <summary>
	/// AspNetCompatibilityRequirements with Allowed lets the service be hosted with or without
	/// ASP.NET compatibility mode enabled, so either host configuration accepts it.
	/// </summary>
	[AveAudit]
	[AveDescription]
	[AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
	public class AgentService : IMAgentService
	{
		/// <summary>
		/// Injected dependency behind nearly every member; it is never checked for null, so an
		/// unset value makes the first forwarded call throw NullReferenceException.
		/// </summary>
		public IAgentStubService AgentStubService { get; set; }

        /// <summary>
        /// Used only by SaveLog, so it can stay unset in a host that never calls SaveLog, while
        /// AgentStubService cannot.
        /// </summary>
        public ILogCollector logCollector { get; set; }

		#region IMAgentService 成员

		/// <summary>
		/// Besides the class-level attributes, this method carries its own description with the
		/// AddAgent action and the text "Install agent", plus its own audit marker; UninstallAgent
		/// is the only other method marked this way.
		/// </summary>
		[AveDescription(typeof(RalmeNo.GCommon.Contract.AveModuleContract.ControlPanel), AveAction.AddAgent, "Install agent", "")]
		[AveAudit]
		public RegisterResult Register(ServiceDto agentInfo)
		{
			return AgentStubService.Register(agentInfo);
		}

		/// <summary>
		/// Returns nothing, so the outcome of the control operation can only reach the caller as an
		/// exception thrown by the stub, since none is caught here.
		/// </summary>
		public void AgentControl(AgentQueryDto queryDto, AgentControlOperations control)
		{
			AgentStubService.AgentControl(queryDto, control);
		}

		public void AgentConfig(AgentQueryDto queryDto, AgentConfigInfo configInfo)
		{
			AgentStubService.AgentConfig(queryDto, configInfo);
		}

		public ServiceDto GetAgent(AgentQueryDto queryDto)
		{
			return AgentStubService.GetAgent(queryDto);
		}

		public IList<ServiceDto> GetAgentForList(AgentQueryDto queryDto)
		{
			return AgentStubService.GetAgentForList(queryDto);
		}

		public IList<ServiceDto> GetAllAgents()
		{
			return AgentStubService.GetAllAgents();
		}

		public void UpdateAgentLoadInfo(ServiceDto agentDto)
		{
			AgentStubService.UpdateAgentLoadInfo(agentDto);
		}

		public ServiceDto GetAgentById(string ID)
		{
			return AgentStubService.GetAgentById(ID);
		}

		public IList<ServiceDto> GetAgentsByFarm(string farmID)
		{
			return AgentStubService.GetAgentsByFarm(farmID);
		}

		public IList<ServiceDto> GetAgentsByFarmIdAndAgentType(string farmId, string agentType)
		{
			return AgentStubService.GetAgentsByFarmIdAndAgentType(farmId, agentType);
		}

		/// <summary>
		/// The status array and the include flag are passed through as given; how include changes
		/// the match against the listed states is decided by the stub.
		/// </summary>
		public IList<ServiceDto> GetAgentsByStatus(ServiceState[] status, bool include)
		{
			return AgentStubService.GetAgentsByStatus(status, include);
		}

		public IList<ServiceDto> GetAvailableAgents()
		{
			return AgentStubService.GetAvailableAgents();
		}

		public IList<ServiceDto> GetAvailableAgentsByFarmId(string farmId)
		{
			return AgentStubService.GetAvailableAgentsByFarmId(farmId);
		}

		/// <summary>
		/// Returns a single agent rather than a list, unlike GetAvailableAgentsByFarmId just above,
		/// which takes the same farm id.
		/// </summary>
		public ServiceDto GetAvailableAgentByFarmId(string farmId)
		{
			return AgentStubService.GetAvailableAgentByFarmId(farmId);
		}

		public IList<ServiceDto> GetAgentsByAgentType(string type)
		{
			return AgentStubService.GetAgentsByAgentType(type);
		}

		public IList<ServiceDto> GetActiveAgentsByFarmIDAndAgentType(ServiceState state, ServiceActive active, string farmId, string agentType)
		{
			return AgentStubService.GetActiveAgentsByFarmIDAndAgentType(state, active, farmId, agentType);
		}

		public IList<ServiceDto> GetAvailableAgentsByFarmIdAndAgentType(string farmId, string agentType)
		{
			return AgentStubService.GetAvailableAgentsByFarmIdAndAgentType(farmId, agentType);
		}

		public IList<FarmDto> GetAvailableFarmsByAgentType(string agentType)
		{
			return AgentStubService.GetAvailableFarmsByAgentType(agentType);
		}

		public IList<ServiceDto> GetAvailableAgentsByIdArray(string[] agentIds)
		{
			return AgentStubService.GetAvailableAgentsByIdArray(agentIds);
		}

		public IList<ServiceDto> GetInstalledAgents()
		{
			return AgentStubService.GetInstalledAgents();
		}

		public IList<FarmDto> GetAvailableFarms()
		{
			return AgentStubService.GetAvailableFarms();
		}

		public ServiceDto GetAgentByHost(string host)
		{
			return AgentStubService.GetAgentByHost(host);
		}

		public FarmDto GetFarmByAgentName(string agentName)
		{
			return AgentStubService.GetFarmByAgentName(agentName);
		}

		public ServiceDto GetAgentByName(string agentName)
		{
			return AgentStubService.GetAgentByName(agentName);
		}

		public FarmDto GetFarmByHost(string host)
		{
			return AgentStubService.GetFarmByHost(host);
		}

		/// <summary>
		/// Paired with Register: marked with the RemoveAgent action and "UnInstall agent" text, and
		/// audited at method level as well as class level.
		/// </summary>
		[AveDescription(typeof(RalmeNo.GCommon.Contract.AveModuleContract.ControlPanel), AveAction.RemoveAgent, "UnInstall agent", "")]
		[AveAudit]
		public void UninstallAgent(string agentName, string address)
		{
			AgentStubService.UninstallAgent(agentName, address);
		}

		/// <summary>
		/// Receives an already hashed passphrase as bytes; any hashing happens on the caller's side
		/// before this call.
		/// </summary>
		public bool ValidateAgentPassphrase(byte[] passphraseHash)
		{
			return AgentStubService.ValidateAgentPassphrase(passphraseHash);
		}

		public ValidateResult ValidateAgentAddress(ServiceDto agent)
		{
			return AgentStubService.ValidateAgentAddress(agent);
		}

		public IList<ServiceDto> GetLatestAvailableAgentsByFarmRole(FarmRoles roles)
		{
			return AgentStubService.GetLatestAvailableAgentsByFarmRole(roles);
		}

		/// <summary>
		/// The stub takes a second argument that this contract does not expose; it is always passed
		/// null here, so only isBpos reaches the stub from callers.
		/// </summary>
		public List<string> GetAllLicensedAgentTypes(bool isBpos)
		{
			return AgentStubService.GetAllLicensedAgentTypes(isBpos, null);
		}

		public List<ServiceDto> GetAvailableBposAgents()
		{
			return AgentStubService.GetAvailableBposAgents();
		}

		public IList<ServiceDto> GetAllAvailableAgentsByFarmIdAndAgentType(RalmeNo.GCommon.Contract.Tree.Object.SPTreeNodeDto node, string agentType)
		{
			return AgentStubService.GetAllAvailableAgentsByFarmIdAndAgentType(node, agentType);
		}

		public FarmDto GetFarmByFarmName(string farmName)
		{
			return AgentStubService.GetFarmByFarmName(farmName);
		}

		/// <summary>
		/// Forwards the list of module names; what marking them as expired does is left to the
		/// stub.
		/// </summary>
		public void ExpiredLicense(List<ModuleName> moduleName)
		{
			AgentStubService.ExpiredLicense(moduleName);
		}

		/// <summary>
		/// Builds a name-to-label dictionary for every submodule returned by
		/// AgentUtil.GetAllSubModules; an empty module list yields an empty dictionary.
		/// </summary>
		public Dictionary<string, string> GetAllModuleDisplayNames()
		{
			Dictionary<string, string> displayNames = new Dictionary<string, string>();
			List<AveModule> modules = AgentUtil.GetAllSubModules();
			foreach (AveModule module in modules)
			{
				// Indexer assignment, not Add, so two modules sharing a name do not throw; the
				// later one overwrites the earlier entry.
				displayNames[module.Name] = GetModuleDisplayName(module);
			}

			return displayNames;
		}

		/// <summary>
		/// Looks the module's Name up in the label map and returns the localized label, or the Name
		/// itself when the map has no entry for it, so the result is never taken from an unmapped
		/// key.
		/// </summary>
		public string GetModuleDisplayName(AveModule module)
		{
			// A fresh map is built on every call and nothing is cached, so each call from
			// GetAllModuleDisplayNames repeats every localized lookup in GetModuleNameMap.
			Dictionary<string, string> Name2Display = GetModuleNameMap();
			if (Name2Display.ContainsKey(module.Name))
			{
				return Name2Display[module.Name];
			}
			else
			{
				return module.Name;
			}
		}

		/// <summary>
		/// Maps module names to labels obtained from I18NEntity.Get, each looked up under
		/// "ControlPanel.API" with an English text as the key.
		/// </summary>
		private Dictionary<string, string> GetModuleNameMap()
		{
			// The collection initializer calls Add for each entry, so if two module Name values
			// were ever equal, building the map would throw ArgumentException and every
			// display-name lookup would fail.
			Dictionary<string, string> Name2Display = new Dictionary<string, string>
			{

				{ModuleContract.DocAvePlatform.Administration.CentralAdmin.Name, I18NEntity.Get("ControlPanel.API", "Administrator")},
				{ModuleContract.DocAvePlatform.Administration.ContentManager.Name, I18NEntity.Get("ControlPanel.API", "Content Manager")},
				{ModuleContract.DocAvePlatform.Administration.DeploymentManager.Name, I18NEntity.Get("ControlPanel.API", "Deployment Manager")},
				{ModuleContract.DocAvePlatform.Administration.Replicator.Name, I18NEntity.Get("ControlPanel.API", "Replicator")},
				{ModuleContract.DocAvePlatform.DataProtection.GranularBackup.Name, I18NEntity.Get("ControlPanel.API", "Granular Backup and Restore")},
				{ModuleContract.DocAvePlatform.DataProtection.PlatformBackup.Name, I18NEntity.Get("ControlPanel.API", "Platform Backup and Restore")},
				{ModuleContract.DocAvePlatform.Migration.eRoomMigration.Name, I18NEntity.Get("ControlPanel.API", "eRoom Migration")},
				{ModuleContract.DocAvePlatform.Migration.PublicFolderMigration.Name, I18NEntity.Get("ControlPanel.API", "Exchange Public Folder Migration")},
				{ModuleContract.DocAvePlatform.Migration.NotesMigration.Name, I18NEntity.Get("ControlPanel.API", "Lotus Notes Migration")},
				{ModuleContract.DocAvePlatform.Migration.eRoomMigrationSource.Name, I18NEntity.Get("ControlPanel.API", "eRoom Migration for eRoom Agent")},
				{ModuleContract.DocAvePlatform.Migration.eRoomMigrationDestination.Name, I18NEntity.Get("ControlPanel.API", "eRoom Migration for SharePoint 2010 Agent")},
				{ModuleContract.DocAvePlatform.Migration.FileMigration.Name, I18NEntity.Get("ControlPanel.API", "File System Migration")},
				{ModuleContract.DocAvePlatform.Migration.LivelinkMigration.Name, I18NEntity.Get("ControlPanel.API", "Livelink Migration")},
				{ModuleContract.DocAvePlatform.Migration.LivelinkMigrationSource.Name, I18NEntity.Get("ControlPanel.API", "Livelink Migration for Livelink Agent")},
				{ModuleContract.DocAvePlatform.Migration.LivelinkMigrationDestination.Name, I18NEntity.Get("ControlPanel.API", "Livelink Migration for SharePoint 2010 Agent")},
				{ModuleContract.DocAvePlatform.Migration.NotesMigrationSource.Name, I18NEntity.Get("ControlPanel.API", "Lotus Notes Migration for Lotus Agent")},
				{ModuleContract.DocAvePlatform.Migration.NotesMigrationDestination.Name, I18NEntity.Get("ControlPanel.API", "Lotus Notes Migration for SharePoint 2010 Agent")},
				{ModuleContract.DocAvePlatform.Migration.PublicFolderMigrationSource.Name, I18NEntity.Get("ControlPanel.API", "Exchange Public Folder Migration for Exchange Public Folder Agent")},
				{ModuleContract.DocAvePlatform.Migration.PublicFolderMigrationDestination.Name, I18NEntity.Get("ControlPanel.API", "Exchange Public Folder Migration for SharePoint 2010 Agent")},
				{ModuleContract.DocAvePlatform.Migration.SPMigration.Name, I18NEntity.Get("ControlPanel.API", "SharePoint 2007 to 2010 Migration")},
				{ModuleContract.DocAvePlatform.Compliance.EDiscovery.Name, I18NEntity.Get("ControlPanel.API", "eDiscovery")},
				{ModuleContract.DocAvePlatform.Compliance.Vault.Name, I18NEntity.Get("ControlPanel.API", "Vault")},
				{ModuleContract.DocAvePlatform.ReportCenter.RCAdministration.Name, I18NEntity.Get("ControlPanel.API", "Administrator Reports")},
				{ModuleContract.DocAvePlatform.ReportCenter.RCComplianceReports.Name, I18NEntity.Get("ControlPanel.API", "Compliance Reports")},
				{ModuleContract.DocAvePlatform.StorageOptimization.Extender.Name, I18NEntity.Get("ControlPanel.API", "Storage Manager")},
				{ModuleContract.DocAvePlatform.StorageOptimization.Archiver.Name, I18NEntity.Get("ControlPanel.API", "Archiver")},
				{ModuleContract.DocAvePlatform.StorageOptimization.Connector.Name, I18NEntity.Get("ControlPanel.API", "Connector")},
				{ModuleContract.DocAvePlatform.GovernanceAutomation.SubGovernanceAutomation.Name, I18NEntity.Get("ControlPanel.API", "Governance Automation")},
				{ModuleContract.DocAvePlatform.ControlPanel.DataManager.Name, I18NEntity.Get("ControlPanel.API", "Data Manager")},
				{ModuleContract.DocAvePlatform.ControlPanel.ExportLocation.Name, I18NEntity.Get("ControlPanel.API", "Export Location")},
				{ModuleContract.DocAvePlatform.ControlPanel.FilterPolicy.Name, I18NEntity.Get("ControlPanel.API", "Filter Policy")},
				{ModuleContract.DocAvePlatform.ControlPanel.IndexManager.Name, I18NEntity.Get("ControlPanel.API", "Index Manager")},
				{ModuleContract.DocAvePlatform.ControlPanel.MappingManager.Name, I18NEntity.Get("ControlPanel.API", "Mapping Manager")},
				{ModuleContract.DocAvePlatform.ControlPanel.ProfileManager.Name, I18NEntity.Get("ControlPanel.API", "Security Profile")},
				{ModuleContract.DocAvePlatform.ControlPanel.Office365.Name, I18NEntity.Get("ControlPanel.API", "SharePoint Sites")},
				{ModuleContract.DocAvePlatform.ControlPanel.StorageManager.Name, I18NEntity.Get("ControlPanel.API", "Storage Configuration")},
				{ModuleContract.DocAvePlatform.ControlPanel.UserNotificationSettings.Name, I18NEntity.Get("ControlPanel.API", "User Notification Settings")}
			};
			return Name2Display;
		}

		/// <summary>
		/// Passes the agent's details to the stub, which alone decides whether its version matches.
		/// </summary>
		public bool IsMatchControlVersion(ServiceDto agentInfo)
		{
            return AgentStubService.IsMatchControlVersion(agentInfo);
		}

        /// <summary>
        /// Unlike the other members, this goes to logCollector rather than AgentStubService, so an
        /// unset logCollector fails here even when AgentStubService is set.
        /// </summary>
        public void SaveLog(PersistentLogDto log)
        {
            logCollector.SaveLog(log);
        }

		#endregion
	}
}

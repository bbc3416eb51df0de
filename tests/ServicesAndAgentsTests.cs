using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using RalmeNo.Agent.Stub;
using RalmeNo.Common;
using RalmeNo.Common.Util;
using RalmeNo.GCommon.Contract.AveModuleContract;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Utility.Cryptography;
using Xunit;

namespace ControlPanel.Tests
{
    public class ServicesAndAgentsTests
    {
        private static ServiceDto Service(string id, ServiceType type, string address = "127.0.0.1", string farmId = null, string agentType = null)
        {
            // Status is left at its default, which the availability queries below treat as
            // available.
            return new ServiceDto { Id = id, Name = id, Type = type, Address = address, Port = 1, FarmId = farmId, AgentType = agentType, Version = "6.1" };
        }

        [Fact]
        public void RegisteredMediaServiceComesBackByHostAndUnresolvableAddressIsRefused()
        {
            IMServManageService client = TestHost.Client<IMServManageService>("ServManageService");

            // Registering stores the service and returns its new id, the communication key and the
            // database encryption profile.
            RegisterResult result = client.Register(new ServiceDto { Name = "media", Address = "127.0.0.1", Port = 14000, Type = ServiceType.MediaService });

            ServiceDto media = client.GetMediaServiceByHost("127.0.0.1");
            Assert.Equal(result.ServiceID, media.Id);
            Assert.Equal(ServiceActive.Enable, media.Status);
            // CacheInfo is an XML string that includes the service name.
            Assert.Contains("<ServiceName>media</ServiceName>", media.CacheInfo);
            Assert.Equal(CspCommunicationWrapper.CommunicationEncryptionKey, result.CommunicationEncryptionKey);
            Assert.Equal(AppSettings.GetIfExist("DatabaseEncryptionKey"), result.EncryptionProfile);
            // Registration writes a line to the Control Service log under the temp path.
            Assert.Contains("Media Service up", File.ReadAllText(WebUtil.GetTempPath() + "log/ControlService.log"));
            // An address that cannot be resolved makes Register return null and store nothing, so
            // only the first service is on record.
            Assert.Null(client.Register(new ServiceDto { Name = "lost", Address = "no-such-host.invalid", Type = ServiceType.MediaService }));
            Assert.Single(TestHost.Records.All<ServiceDto>());
        }

        [Fact]
        public void UpdateServiceReconfiguresThroughTheAgentOrAnswersFailed()
        {
            AgentStandIn agent = TestHost.Start().Agent;
            IMServManageService client = TestHost.Client<IMServManageService>("ServManageService");
            ServiceDto media = Service("media", ServiceType.MediaService);
            media.Port = agent.Port;
            TestHost.Records.Add(media);
            TestHost.Records.Add(Service("silent", ServiceType.MediaService));

            // Success answers null, and the agent receives the renamed configuration. The stored
            // record, which is the same object as media, is set to NotAvailable.
            Assert.Null(client.UpdateService(new ServiceDto { Id = "media", Name = "renamed", Port = agent.Port }));
            Assert.Equal("renamed", agent.Configurations.Last().Name);
            Assert.Equal(ServiceActive.NotAvailable, media.Status);
            // Port 0, and a service with no agent listening on its port, both answer "failed".
            Assert.Equal("failed", client.UpdateService(new ServiceDto { Id = "media", Port = 0 }));
            Assert.Equal("failed", client.UpdateService(new ServiceDto { Id = "silent", Port = 2 }));
        }

        [Fact]
        public void ServiceQueriesLeaveOutWebServicesAndAgentsAndFindTheControlService()
        {
            IMServManageService client = TestHost.Client<IMServManageService>("ServManageService");
            TestHost.Records.Add(Service("control", ServiceType.ControlService));
            TestHost.Records.Add(Service("other control", ServiceType.ControlService, "10.0.0.1"));
            TestHost.Records.Add(Service("media", ServiceType.MediaService, "10.0.0.1"));
            TestHost.Records.Add(Service("web", ServiceType.WebService));
            TestHost.Records.Add(Service("agent", ServiceType.Agent));

            // Web services and agents are left out, and the rest keep the order they were added.
            Assert.Equal(new[] { "control", "other control", "media" }, client.GetAllServices().Select(s => s.Id));
            Assert.Equal("control", client.GetCurrentControlDto().Id);
            Assert.Equal(new[] { "media" }, client.GetAvailableServicesByType(ServiceType.MediaService).Select(s => s.Id));
        }

        [Fact]
        public void CacheSettingIsInUseWhileAnUnfinishedSubJobNamesTheService()
        {
            IMServManageService client = TestHost.Client<IMServManageService>("ServManageService");
            // A cache setting counts as in use when it appears in the context content of a sub job
            // that has not finished. The completed job's context does not count.
            TestHost.Records.Add(new SubJobDto { Id = "running", State = (int)JobState.Running });
            TestHost.Records.Add(new JobContextDto { JobId = "running", Content = "used" });
            TestHost.Records.Add(new SubJobDto { Id = "ended", State = (int)JobState.Completed });
            TestHost.Records.Add(new JobContextDto { JobId = "ended", Content = "free" });

            Assert.True(client.IsCacheSettingInUse("used"));
            Assert.False(client.IsCacheSettingInUse("free"));
        }

        [Fact]
        public void ValidatePassphraseHandsOutTheWrappedKeyOnlyForTheRightHash()
        {
            // The client sends the SHA-256 hash of the passphrase.
            byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("passphrase"));
            IMServManageService client = TestHost.Client<IMServManageService>("ServManageService");

            string wrapped = client.ValidatePassphrase(hash);

            // The answer is the base64 of the communication key encrypted with the key from the
            // CrossPlatformExchangeKey setting, so decrypting it must give the key back.
            byte[] key = CryptoUtil.Decrypt(CryptoUtil.KeyFromSetting("CrossPlatformExchangeKey"), System.Convert.FromBase64String(wrapped));
            Assert.Equal(CspCommunicationWrapper.CommunicationEncryptionKey, key);
            // A hash that does not match gives null, so no key is handed out.
            Assert.Null(client.ValidatePassphrase(new byte[] { 1, 2, 3 }));
            // The agent service accepts the same hash.
            Assert.True(TestHost.Client<IMAgentService>("AgentService").ValidateAgentPassphrase(hash));
        }

        [Fact]
        public void AgentServiceAnswersFromTheRecords()
        {
            IMAgentService client = TestHost.Client<IMAgentService>("AgentService");
            TestHost.Records.Add(new FarmDto { Id = "f1", Name = "Farm 1" });
            TestHost.Records.Add(Service("a1", ServiceType.Agent, "host1", "f1", "SP"));
            TestHost.Records.Add(Service("a2", ServiceType.Agent, "host2", "f1", "SP"));
            TestHost.Records.Add(Service("a3", ServiceType.Agent, "host3", "f1", "Notes"));

            // Disabling a2 removes it from the available agents, but GetFarmByAgentName still
            // finds its farm.
            client.AgentControl(new AgentQueryDto { Name = "a2" }, AgentControlOperations.Disable);

            Assert.Equal(new[] { "a1" }, client.GetAvailableAgentsByFarmIdAndAgentType("f1", "SP").Select(a => a.Id));
            Assert.Equal("a3", client.GetAgentByHost("host3").Id);
            Assert.Equal("Farm 1", client.GetFarmByAgentName("a2").Name);
            Assert.Empty(client.GetAllLicensedAgentTypes(false));
        }

        [Fact]
        public void ModuleDisplayNamesComeFromTheModuleMapOrTheModuleName()
        {
            IMAgentService client = TestHost.Client<IMAgentService>("AgentService");

            // Known module names map to a display name, and an unknown name comes back unchanged.
            Assert.Equal("Administrator", client.GetModuleDisplayName(new AveModule { Name = "CentralAdmin" }));
            Assert.Equal("Unknown", client.GetModuleDisplayName(new AveModule { Name = "Unknown" }));
            Dictionary<string, string> names = client.GetAllModuleDisplayNames();
            // The built-in map holds 37 entries.
            Assert.Equal(37, names.Count);
            Assert.Equal("Storage Manager", names["Extender"]);
        }

        [Fact]
        public void AgentGroupServiceFindsGroupsAndTheirAvailableAgents()
        {
            IMAgentGroupService client = TestHost.Client<IMAgentGroupService>("AgentGroupService");
            TestHost.Records.Add(new ServiceGroupDto { Id = "g1", FarmId = "f1", Type = 0, AgentIds = new List<string> { "a1", "a2", "a3" } });
            TestHost.Records.Add(new ServiceGroupDto { Id = "g2", FarmId = "f1", Type = 1, AgentIds = new List<string> { "a1" } });
            TestHost.Records.Add(Service("a1", ServiceType.Agent, agentType: "SP"));
            TestHost.Records.Add(Service("a2", ServiceType.Agent, agentType: "Notes"));
            ServiceDto disabled = Service("a3", ServiceType.Agent, agentType: "SP");
            disabled.Status = ServiceActive.NotAvailable;
            TestHost.Records.Add(disabled);

            // Groups are filtered by farm and by their numeric Type.
            Assert.Equal(new[] { "g2" }, client.GetAgentGroupByFarmIdAndType("f1", 1).Select(g => g.Id));
            // Of g1's agents, a2 has the wrong agent type and a3 is NotAvailable, which leaves a1.
            Assert.Equal(new[] { "a1" }, client.GetAvailableAgentsByGroupIdAndAgentType("g1", new List<string> { "SP" }).Select(a => a.Id));
        }

        [Fact]
        public void FilterAgentKeepsOrDropsTheUsableAgents()
        {
            IAgentUseJobController client = TestHost.Client<IAgentUseJobController>("AgentUseJobController");
            TestHost.Records.Add(Service("a1", ServiceType.Agent));
            var agents = new List<ServiceDto> { Service("a1", ServiceType.Agent), Service("gone", ServiceType.Agent) };

            // Contains keeps the agents that have a matching record and NotContains keeps the
            // others. The agent named gone has no record.
            Assert.Equal(new[] { "a1" }, client.FilterAgent(agents, FilterMode.Contains).Select(a => a.Id));
            Assert.Equal(new[] { "gone" }, client.FilterAgent(agents, FilterMode.NotContains).Select(a => a.Id));
        }
    }
}

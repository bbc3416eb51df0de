/*
 * Covers the profile and mapping services one at a time. Each test seeds TestHost.Records, gets
 * the matching client by its service name and checks lookups by id, name, farm or parent. Several
 * profile kinds share ProfileDto and differ only in Type, so some tests add a record of another
 * type to show that a service returns only its own kind. Mapping services are checked for a fetch
 * by id and for their name and id listings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using RalmeNo.ControlService.Stub;
using RalmeNo.GCommon.Contract.Server.Common.ExportLocation;
using RalmeNo.GCommon.Contract.Server.Common.ExportLocation.Object;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.ColumnMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.ContentTypeMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.ContentTypeMapping.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.FilterPolicy;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LanguageMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LanguageMapping.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Office365;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SolutionManager;
using RalmeNo.GCommon.Contract.Server.ControlPanel.TemplateMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.TemplateMapping.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.DomainMapping;
using RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.UserMapping;
using RalmeNo.GCommon.Contract.Tree.Object;
using RalmeNo.GCommon.Utility.Cryptography;
using Xunit;

namespace ControlPanel.Tests
{
    public class ProfilesAndMappingsTests
    {
        [Fact]
        public void ExportLocationComesBackWithItsExtensionAndTheWrappedPassword()
        {
            IMExportLocationService service = TestHost.Client<IMExportLocationService>("ExportLocationService");
            // The password inside the extension is kept in the database-encrypted XML form, as a
            // stored profile holds it.
            string password = DatabaseEncryptionFactory.CreateDatabaseEncryption().EncryptPasswordDtoToXmlString(Encoding.UTF8.GetBytes("s3cret"));
            // The export location's details are attributes of one Extension element held in the
            // profile's Extension string.
            string extension = new XElement("Extension", new XAttribute("Path", @"\\host\share"), new XAttribute("Username", @"dom\user"),
                new XAttribute("Password", password), new XAttribute("Description", "nightly")).ToString();
            TestHost.Records.Add(new ProfileDto { Id = "el1", Name = "Share", Type = ProfileType.ExportLocation, Farm = "farm1", Extension = extension });
            TestHost.Records.Add(new ProfileDto { Id = "fp1", Name = "Filter", Type = ProfileType.FilterPolicy, Farm = "farm1" });

            // The service parses the extension into fields and wraps the password for transport,
            // which UnWrapKey undoes below.
            ExportLocationDto location = service.GetLocationById("el1");

            Assert.Equal(new[] { "Share", @"\\host\share", @"dom\user", "nightly", "farm1" }, new[] { location.Name, location.Path, location.UserName, location.Description, location.Farm });
            Assert.Equal("s3cret", Encoding.UTF8.GetString(CspCommunicationWrapper.UnWrapKey(location.Password)));
            Assert.Equal("el1", service.LoadLocations().Single().Id);
            Assert.Equal("el1", service.GetLocationByFarmId("farm1").Single().Id);
            Assert.Empty(service.GetLocationByFarmId("farm2"));
            // A profile of another type is not an export location, so looking it up by id gives
            // null and the listings leave it out.
            Assert.Null(service.GetLocationById("fp1"));
        }

        [Fact]
        public void FilterPolicyIsCreatedFoundByNameUpdatedAndDeleted()
        {
            IMFilterPolicyInfoService service = TestHost.Client<IMFilterPolicyInfoService>("FilterPolicyAPIService");

            // Create returns the new id, which the later calls use.
            string id = service.CreateFilterPolicy(new ProfileDto { Name = "Docs only", Extension = "<Filter />" });
            Assert.True(service.GetByProfileName(new ProfileDto { Name = "Docs only" }));
            Assert.False(service.GetByProfileName(new ProfileDto { Name = "Images" }));
            Assert.Equal("Docs only", service.GetFilterPolicyInfoById(id).Name);
            // Renaming goes through UpdateFilterPolicy with the same id, so afterwards only the
            // new name is found.
            service.UpdateFilterPolicy(new ProfileDto { Id = id, Name = "Images", Extension = "<Filter />" });

            Assert.Equal("Images", service.GetFilterPolicyById(id).Name);
            Assert.Equal(id, service.GetAllFilterNameAndId().Single(n => n.Name == "Images").Id);
            // Delete returns only the ids it actually removed. The unknown id is skipped without
            // error.
            Assert.Equal(new[] { id }, service.DeleteFilterPolicyByIds(new List<string> { id, "none" }));
            Assert.Empty(service.GetAllFilterPolicy());
        }

        [Fact]
        public void CheckEditFilterTellsWhetherAPlanUsesThePolicy()
        {
            IMFilterPolicyInfoService service = TestHost.Client<IMFilterPolicyInfoService>("FilterPolicyAPIService");
            string used = service.CreateFilterPolicy(new ProfileDto { Name = "Used" });
            string free = service.CreateFilterPolicy(new ProfileDto { Name = "Free" });
            // A Log Manager plan that lists the policy among its profiles counts as using it. The
            // profile it lists is the one read back from the service.
            TestHost.Records.Add(new LogManagerPlanDto { Id = "plan1", Profiles = new List<ProfileDto> { service.GetFilterPolicyById(used) } });

            Assert.True(service.CheckEditFilter(used));
            Assert.False(service.CheckEditFilter(free));
        }

        [Fact]
        public void UserAndDomainMappingsById()
        {
            IMUserMappingService service = TestHost.Client<IMUserMappingService>("DomainAndUserService");
            TestHost.Records.Add(new UserMappingDataContract { Id = "u1", Name = "Users" });
            TestHost.Records.Add(new DomainMappingDataContract { Id = "d1", Name = "Domains" });

            // One call resolves a user mapping and a domain mapping by their separate ids.
            Assert.Equal("Users", service.GetUserAndDomainMapping("u1", "d1").UserMapping.Name);
            Assert.Equal("Domains", service.GetUserAndDomainMapping("u1", "d1").DomainMapping.Name);
            Assert.Equal("u1", service.LoadUMNameAndIds().Single().Id);
            Assert.Equal("Domains", service.LoadDMNameAndIds().Single().Name);
        }

        [Fact]
        public void LanguageMappingById()
        {
            IMLanguageMappingService service = TestHost.Client<IMLanguageMappingService>("LanguageMappingService");
            TestHost.Records.Add(new LanguageMappingDto { Id = "l1", Name = "English to French" });

            Assert.Equal("English to French", service.GetMappingById("l1").Name);
            Assert.Equal("l1", service.GetAllLanguageMappingNameAndId().Single().Id);
        }

        [Fact]
        public void TemplateMappingById()
        {
            IMTemplateMappingService service = TestHost.Client<IMTemplateMappingService>("TemplateMappingService");
            TestHost.Records.Add(new TemplateMappingContract { Id = "t1", Name = "Team site" });

            Assert.Equal("Team site", service.LoadTemplateMappingById("t1").Name);
            Assert.Equal("t1", service.LoadTemplateMappingNameAndId().Single().Id);
        }

        [Fact]
        public void ColumnMappingById()
        {
            IMColumnMappingService service = TestHost.Client<IMColumnMappingService>("ColumnMappingService");
            TestHost.Records.Add(new ProfileDto { Id = "c1", Name = "Title to Name", Type = ProfileType.ColumnMapping });
            // Column mappings are profiles of type ColumnMapping, so this filter-policy profile
            // must not appear in the listing.
            TestHost.Records.Add(new ProfileDto { Id = "x1", Name = "Filter", Type = ProfileType.FilterPolicy });

            Assert.Equal("Title to Name", service.GetMappingById("c1").Name);
            Assert.Equal("c1", service.LoadMappingNameAndId().Single().Id);
        }

        [Fact]
        public void ContentTypeMappingByRequest()
        {
            IMContentTypeMappingService service = TestHost.Client<IMContentTypeMappingService>("ContentTypeMappingService");
            TestHost.Records.Add(new ContentMappingResponse { Id = "ct1", Name = "Document to Page" });

            // This service takes a request object carrying the id instead of a bare string.
            Assert.Equal("Document to Page", service.GetMappingById(new ContentMappingRequest { Id = "ct1" }).Name);
            Assert.Equal("ct1", service.GetAllMappingNameAndId().Single().Id);
        }

        [Fact]
        public void Office365SiteCollectionsByParentStateAndAccount()
        {
            IMOffice365Service service = TestHost.Client<IMOffice365Service>("Office365Service");
            TestHost.Records.Add(new BposInfo { Id = "acc1", Name = "admin@tenant" });
            TestHost.Records.Add(new RemoteWebApplication { Id = "w1", Url = "https://tenant.example", AccountId = "acc1" });
            // s1 leaves State at its default, which the Normal filter below accepts. s2 is already
            // Deleted.
            TestHost.Records.Add(new RemoteSiteCollection { Id = "s1", ParentId = "w1", Url = "https://tenant.example/sites/a" });
            TestHost.Records.Add(new RemoteSiteCollection { Id = "s2", ParentId = "w1", Url = "https://tenant.example/sites/b", State = SiteCollectionState.Deleted });
            TestHost.Records.Add(new ServiceDto { Id = "a1", Type = ServiceType.Agent, FarmId = "remote1" });

            Assert.Equal("s1", service.GetRemoteSiteCollectionByParentId("w1", new[] { SiteCollectionState.Normal }).Single().Id);
            // Marks s1 Deleted, after which both site collections of w1 match the Deleted filter.
            service.CheckAndUpdateSiteCollectionStateForTask(new RemoteSiteCollection { Id = "s1", State = SiteCollectionState.Deleted });
            Assert.Equal(2, service.GetRemoteSiteCollectionByParentId("w1", new[] { SiteCollectionState.Deleted }).Count);
            // Finds a site collection by its own URL under a web application URL that belongs to
            // account acc1.
            Assert.Equal("s2", service.GetSiteCollectionByNameAndParentUrl("https://tenant.example/sites/b", "https://tenant.example", "acc1").Id);
            // The account is reached from the site URL through the site collection's parent web
            // application and that application's AccountId.
            Assert.Equal("admin@tenant", service.GetBposeAccountBySiteUrl("https://tenant.example/sites/a").Name);
            // Agents are matched to the tree node by the node's FarmId.
            Assert.Equal("a1", service.GetAgentsByRemoteFarmTreeNode(new SPTreeNodeDto { FarmId = "remote1" }).Single().Id);
        }

        [Fact]
        public void SolutionDeployedOnAWebApplicationOfAFarmOrAnAgentsFarm()
        {
            IMSolutionManagerService service = TestHost.Client<IMSolutionManagerService>("SolutionManagerService");
            TestHost.Records.Add(new SolutionManagerStub.Deployment { FarmId = "farm1", WebAppId = "wa1", Name = "a.wsp" });
            TestHost.Records.Add(new ServiceDto { Id = "a1", Type = ServiceType.Agent, FarmId = "farm1" });

            // A web application counts as deployed only when every listed solution is deployed on
            // it. b.wsp is missing, so the second call is false.
            Assert.True(service.IsWebAppSolutionDeployed("wa1", "farm1", new List<string> { "a.wsp" }));
            Assert.False(service.IsWebAppSolutionDeployed("wa1", "farm1", new List<string> { "a.wsp", "b.wsp" }));
            // The agent's FarmId selects the farm, so a1 reaches the deployment on farm1. wa2 has
            // no deployment.
            Assert.True(service.IsWebAppSolutionDeployedByAgentId("wa1", "a1", new List<string> { "a.wsp" }));
            Assert.False(service.IsWebAppSolutionDeployedByAgentId("wa2", "a1", new List<string> { "a.wsp" }));
        }
    }
}

// Stand-in for the Control Service's Office 365 sites: remote web applications of a BPOS account, their site
// collections, and the agents of a remote farm (see ControlServiceRecords).
using System.Collections.Generic;
using System.Linq;
using RalmeNo.ControlPanel.Service.Office365;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Office365;
using RalmeNo.GCommon.Contract.Tree.Object;

namespace RalmeNo.ControlService.Stub
{
    public class Office365Stub : IOffice365StubService
    {
        private readonly ControlServiceRecords records;

        public Office365Stub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public RemoteWebApplication GetRemoteWebApplicationById(string id)
        {
            return records.First<RemoteWebApplication>(w => w.Id == id);
        }

        public List<RemoteSiteCollection> GetRemoteSiteCollectionByParentId(string parentId, SiteCollectionState[] states)
        {
            return records.Find<RemoteSiteCollection>(s => s.ParentId == parentId && states.Contains(s.State));
        }

        public void CheckAndUpdateSiteCollectionStateForTask(RemoteSiteCollection remoteSiteCollection)
        {
            RemoteSiteCollection stored = GetRemoteSiteCollection2(remoteSiteCollection.Id, 0);
            if (stored != null)
            {
                stored.State = remoteSiteCollection.State;
            }
        }

        public List<RemoteSiteCollection> GetAllRemoteSiteCollection()
        {
            return records.All<RemoteSiteCollection>();
        }

        public RemoteSiteCollection GetRemoteSiteCollection2(string id, int mark)
        {
            return records.First<RemoteSiteCollection>(s => s.Id == id);
        }

        public BposInfo GetBposeAccountBySiteUrl(string siteUrl)
        {
            return (from s in records.All<RemoteSiteCollection>()
                    where s.Url == siteUrl
                    join w in records.All<RemoteWebApplication>() on s.ParentId equals w.Id
                    join b in records.All<BposInfo>() on w.AccountId equals b.Id
                    select b).FirstOrDefault();
        }

        public List<ServiceDto> GetAgentsByRemoteFarmTreeNode(SPTreeNodeDto node)
        {
            return records.Find<ServiceDto>(a => a.Type == ServiceType.Agent && a.FarmId == node.FarmId);
        }

        public List<RemoteWebApplication> GetAllRemoteWebApplication()
        {
            return records.All<RemoteWebApplication>();
        }

        public RemoteSiteCollection GetSiteCollectionByNameAndParentUrl(string sitecollectionURL, string webapplicationURL, string accountId)
        {
            return (from w in records.All<RemoteWebApplication>()
                    where w.Url == webapplicationURL && w.AccountId == accountId
                    join s in records.All<RemoteSiteCollection>() on w.Id equals s.ParentId
                    where s.Url == sitecollectionURL
                    select s).FirstOrDefault();
        }
    }
}

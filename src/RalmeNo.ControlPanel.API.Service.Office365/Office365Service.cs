/*
 * Exposes remote web application, site collection, account and agent lookups by forwarding each
 * call unchanged to Office365StubService and returning its result as is. No method adds checks,
 * caching or error handling, so null arguments, missing records and stub exceptions reach the
 * caller exactly as the stub produces them.
 */
using System.Collections.Generic;
using RalmeNo.ControlPanel.Service.Office365;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Office365;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Tree.Object;

namespace RalmeNo.ControlPanel.API.Service.Office365
{
    public class Office365Service : IMOffice365Service
    {
        /// <summary>
        /// Every method uses this without a null check, so it must be assigned before any call.
        /// </summary>
        public IOffice365StubService Office365StubService { get; set; }

        public RemoteWebApplication GetRemoteWebApplicationById(string id)
        {
            return Office365StubService.GetRemoteWebApplicationById(id);
        }

        /// <summary>
        /// The states array is passed through untouched; the stub decides how a null or empty array
        /// filters.
        /// </summary>
        public List<RemoteSiteCollection> GetRemoteSiteCollectionByParentId(string parentId,SiteCollectionState[] states)
        {
            return Office365StubService.GetRemoteSiteCollectionByParentId(parentId, states);
        }

        /// <summary>
        /// Returns nothing; any state change happens inside the stub.
        /// </summary>
        public void CheckAndUpdateSiteCollectionStateForTask(RemoteSiteCollection remoteSiteCollection)
        {
            Office365StubService.CheckAndUpdateSiteCollectionStateForTask(remoteSiteCollection);
        }

        public List<RemoteSiteCollection> GetAllRemoteSiteCollection()
        {
            return Office365StubService.GetAllRemoteSiteCollection();
        }

        /// <summary>
        /// The mark argument is forwarded as given, with no interpretation here.
        /// </summary>
        public RemoteSiteCollection GetRemoteSiteCollection2(string id, int mark)
        {
            return Office365StubService.GetRemoteSiteCollection2(id, mark);
        }

        public BposInfo GetBposeAccountBySiteUrl(string siteUrl)
        {
            return Office365StubService.GetBposeAccountBySiteUrl(siteUrl);
        }

        public List<ServiceDto> GetAgentsByRemoteFarmTreeNode(SPTreeNodeDto node)
        {
            return Office365StubService.GetAgentsByRemoteFarmTreeNode(node);
        }

        public List<RemoteWebApplication> GetAllRemoteWebApplication()
        {
            return Office365StubService.GetAllRemoteWebApplication();
        }

        /// <summary>
        /// Arguments keep the stub's order: site collection URL, then web application URL, then
        /// account id.
        /// </summary>
        public RemoteSiteCollection GetSiteCollectionByNameAndParentUrl(string sitecollectionURL, string webapplicationURL, string accountId)
        {
            return Office365StubService.GetSiteCollectionByNameAndParentUrl(sitecollectionURL, webapplicationURL, accountId);
        }
    }
}

/*
 * Declares reads of remote web applications and site collections, account lookup by site URL and
 * agent lookup by tree node.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Office365;
using RalmeNo.GCommon.Contract.Tree.Object;

namespace RalmeNo.ControlPanel.Service.Office365
{
    public interface IOffice365StubService
    {
        RemoteWebApplication GetRemoteWebApplicationById(string id);

        /// <summary>
        /// The states are an array, so one call can cover several site collection states.
        /// </summary>
        List<RemoteSiteCollection> GetRemoteSiteCollectionByParentId(string parentId, SiteCollectionState[] states);

        void CheckAndUpdateSiteCollectionStateForTask(RemoteSiteCollection remoteSiteCollection);

        List<RemoteSiteCollection> GetAllRemoteSiteCollection();

        RemoteSiteCollection GetRemoteSiteCollection2(string id, int mark);

        BposInfo GetBposeAccountBySiteUrl(string siteUrl);

        List<ServiceDto> GetAgentsByRemoteFarmTreeNode(SPTreeNodeDto node);

        List<RemoteWebApplication> GetAllRemoteWebApplication();

        /// <summary>
        /// All three arguments are strings, in the order site collection URL, web application URL,
        /// account id; swapped arguments still compile.
        /// </summary>
        RemoteSiteCollection GetSiteCollectionByNameAndParentUrl(string sitecollectionURL, string webapplicationURL, string accountId);
    }
}

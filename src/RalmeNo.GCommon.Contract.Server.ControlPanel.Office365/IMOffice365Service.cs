/*
 * WCF contract for reading remote web applications and site collections. Callers can fetch them by
 * id, by parent, by URL pair, or all at once. Other operations check and update a site
 * collection's state for a task, resolve an account from a site URL, and list the agents for a
 * tree node.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Tree.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    [ServiceContract]
    public interface IMOffice365Service
    {
        [OperationContract]
        RemoteWebApplication GetRemoteWebApplicationById(string id);

        /// <summary>
        /// states is an array, so one call can ask for Normal, Deleted, or both.
        /// </summary>
        [OperationContract]
        List<RemoteSiteCollection> GetRemoteSiteCollectionByParentId(string parentId, SiteCollectionState[] states);

        [OperationContract]
        void CheckAndUpdateSiteCollectionStateForTask(RemoteSiteCollection remoteSiteCollection);

        [OperationContract]
        List<RemoteSiteCollection> GetAllRemoteSiteCollection();

        [OperationContract]
        RemoteSiteCollection GetRemoteSiteCollection2(string id, int mark);

        [OperationContract]
        BposInfo GetBposeAccountBySiteUrl(string siteUrl);

        [OperationContract]
        List<ServiceDto> GetAgentsByRemoteFarmTreeNode(SPTreeNodeDto node);

        [OperationContract]
        List<RemoteWebApplication> GetAllRemoteWebApplication();

        [OperationContract]
        RemoteSiteCollection GetSiteCollectionByNameAndParentUrl(string sitecollectionURL, string webapplicationURL, string accountId);
    }
}

/*
 * A site collection with its parent id, URL, and Normal or Deleted state.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    public class RemoteSiteCollection
    {
        public string Id { get; set; }

        public string ParentId { get; set; }

        public string Url { get; set; }

        public SiteCollectionState State { get; set; }
    }
}

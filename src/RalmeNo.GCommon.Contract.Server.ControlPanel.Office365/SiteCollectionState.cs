/*
 * Site collection states, implicitly Normal 0 and Deleted 1.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    public enum SiteCollectionState
    {
        Normal,
        Deleted
    }
}

/*
 * A remote web application identified by id, URL and account id.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    public class RemoteWebApplication
    {
        public string Id { get; set; }

        public string Url { get; set; }

        public string AccountId { get; set; }
    }
}

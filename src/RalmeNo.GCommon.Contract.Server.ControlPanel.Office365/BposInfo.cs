/*
 * Id and name pair returned by GetBposeAccountBySiteUrl.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    public class BposInfo
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Office365
{
    public class RemoteWebApplication
    {
    }
}

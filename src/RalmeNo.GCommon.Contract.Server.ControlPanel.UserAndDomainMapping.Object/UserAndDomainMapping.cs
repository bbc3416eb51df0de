namespace RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.Object
{
    public class UserAndDomainMapping
    {
    }
}

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.UserMapping
{
    public class UserMappingDataContract
    {
    }
}

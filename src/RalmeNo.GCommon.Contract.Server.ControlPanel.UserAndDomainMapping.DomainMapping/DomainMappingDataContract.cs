namespace RalmeNo.GCommon.Contract.Server.ControlPanel.UserAndDomainMapping.DomainMapping
{
    public class DomainMappingDataContract
    {
    }
}

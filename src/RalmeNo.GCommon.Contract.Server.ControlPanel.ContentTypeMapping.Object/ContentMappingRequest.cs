namespace RalmeNo.GCommon.Contract.Server.ControlPanel.ContentTypeMapping.Object
{
    public class ContentMappingRequest
    {
    }
}

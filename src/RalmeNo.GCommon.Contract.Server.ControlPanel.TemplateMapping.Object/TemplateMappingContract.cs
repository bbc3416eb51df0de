namespace RalmeNo.GCommon.Contract.Server.ControlPanel.TemplateMapping.Object
{
    public class TemplateMappingContract
    {
    }
}

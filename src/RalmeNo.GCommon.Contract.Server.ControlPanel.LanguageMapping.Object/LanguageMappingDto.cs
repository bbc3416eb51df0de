namespace RalmeNo.GCommon.Contract.Server.ControlPanel.LanguageMapping.Object
{
    public class LanguageMappingDto
    {
    }
}

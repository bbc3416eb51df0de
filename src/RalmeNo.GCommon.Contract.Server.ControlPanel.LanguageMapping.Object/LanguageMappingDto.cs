/*
 * A language mapping with only id and name, the same shape as NameAndIdDto.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.LanguageMapping.Object
{
    public class LanguageMappingDto
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}

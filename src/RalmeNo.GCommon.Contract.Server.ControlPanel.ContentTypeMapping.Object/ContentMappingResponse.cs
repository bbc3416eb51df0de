/*
 * A response holding a mapping's id and name, the same two fields as NameAndIdDto.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.ContentTypeMapping.Object
{
    public class ContentMappingResponse
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}

/*
 * A request wrapper that carries only the id passed to GetMappingById.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.ContentTypeMapping.Object
{
    public class ContentMappingRequest
    {
        public string Id { get; set; }
    }
}

/*
 * Template mapping identified by id and name.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.TemplateMapping.Object
{
    public class TemplateMappingContract
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}

/*
 * Child job record linked to its parent by ParentId, carrying a type, an integer weight and state,
 * and a job context.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class SubJobDto
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Type { get; set; }
        public int Weight { get; set; }
        public int State { get; set; }
        public JobContextDto JobContext { get; set; }
    }
}

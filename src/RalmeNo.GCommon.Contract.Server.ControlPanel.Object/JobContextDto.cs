/*
 * Associates a job id with a content string; SubJobDto holds one.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class JobContextDto
    {
        public string JobId { get; set; }
        public string Content { get; set; }
    }
}

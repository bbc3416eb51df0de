/*
 * Common job record with an id, a type string, integer state and category, and a long start time.
 * The KnownType attributes let a slot declared as BaseJobDto carry a LogManagerJobDto or a
 * JobPruningJobDto on the wire.
 */
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.TaskOptions.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    [KnownType(typeof(LogManagerJobDto))]
    [KnownType(typeof(JobPruningJobDto))]
    public class BaseJobDto
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public int State { get; set; }
        public int Category { get; set; }
        public long StartTime { get; set; }
    }
}

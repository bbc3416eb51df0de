/*
 * A plan's id with creator, modifier and update-time details held in ObjectInfoDto.
 */
using RalmeNo.GCommon.Contract.Common;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.JobOptions.Object
{
    public class PlanDto
    {
        public string Id { get; set; }
        public ObjectInfoDto ObjectInfo { get; set; }
    }
}

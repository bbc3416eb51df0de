/*
 * Extends BaseJobDto with a plan name, plan id, user name and target object info; BaseJobDto lists
 * it as a known type.
 */
using RalmeNo.GCommon.Contract.Common;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.TaskOptions.Object
{
    public class JobPruningJobDto : BaseJobDto
    {
        public string PlanName { get; set; }
        public string PlanId { get; set; }
        public string UserName { get; set; }
        public ObjectInfoDto ObjectInfo { get; set; }
    }
}

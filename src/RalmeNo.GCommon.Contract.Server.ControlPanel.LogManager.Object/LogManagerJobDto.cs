/*
 * Extends BaseJobDto with a plan name, plan id and user name; BaseJobDto lists it as a known type.
 */
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object
{
    public class LogManagerJobDto : BaseJobDto
    {
        public string PlanName { get; set; }
        public string PlanId { get; set; }
        public string UserName { get; set; }
    }
}

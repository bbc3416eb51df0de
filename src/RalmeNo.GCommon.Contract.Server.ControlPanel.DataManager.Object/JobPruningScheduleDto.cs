/*
 * Links a pruning schedule to a plan through a plan id string.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.DataManager.Object
{
    public class JobPruningScheduleDto
    {
        public string PlanId { get; set; }
    }
}

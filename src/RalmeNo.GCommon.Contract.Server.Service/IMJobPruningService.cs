/*
 * Declares a WCF contract for job pruning. It reads the current JobPruningRuleDto settings,
 * schedules an immediate prune from given settings, and computes a long value for one rule detail.
 */
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.DataManager.Object;

namespace RalmeNo.GCommon.Contract.Server.Service
{
    [ServiceContract]
    public interface IMJobPruningService
    {
        [OperationContract]
        JobPruningRuleDto GetPruningSettings();

        [OperationContract]
        string SchedulePruneNow(JobPruningRuleDto settings);

        [OperationContract]
        long ComputeTime(JobPruningRuleDetailDto rule);
    }
}

/*
 * One pruning rule: a rule type, a lifecycle number with its interval unit, a job count and a
 * category. An unset rule type is RuleByDate, and an unset interval is LifeCycleDay.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.DataManager.Object
{
    public class JobPruningRuleDetailDto
    {
        public PruningRuleType PruningRuleType { get; set; }
        public PruneLifeCycleInterval LifeCycleInterval { get; set; }
        public int LifeCycle { get; set; }
        public int JobCount { get; set; }
        public int Category { get; set; }
    }
}

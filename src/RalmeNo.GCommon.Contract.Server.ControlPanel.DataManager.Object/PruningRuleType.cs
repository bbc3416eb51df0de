/*
 * Rule kinds. RuleByDate is 0 and so the default for unset fields.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.DataManager.Object
{
    public enum PruningRuleType
    {
        RuleByDate,
        RuleByCount
    }
}

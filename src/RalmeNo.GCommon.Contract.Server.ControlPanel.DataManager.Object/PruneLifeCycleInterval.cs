/*
 * Interval units for a rule's LifeCycle. LifeCycleDay is 0 and the default.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.DataManager.Object
{
    public enum PruneLifeCycleInterval
    {
        LifeCycleDay,
        LifeCycleWeek,
        LifeCycleMonth
    }
}

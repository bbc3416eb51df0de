/*
 * Audit actions, with implicit values 0 to 2 in declaration order.
 */
namespace RalmeNo.GCommon.Contract.Server.Audit
{
    public enum AveAction
    {
        AddAgent,
        RemoveAgent,
        StartRunJob
    }
}

/*
 * Report audience values, implicitly Sum 0, Detail 1 and All 2.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object
{
    public enum ReportRecipient
    {
        Sum,
        Detail,
        All
    }
}

/*
 * Yes or no choice, implicitly No 0 and Yes 1.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object
{
    public enum SendLog
    {
        No,
        Yes
    }
}

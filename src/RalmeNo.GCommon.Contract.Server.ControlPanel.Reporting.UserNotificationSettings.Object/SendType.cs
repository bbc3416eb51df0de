/*
 * Delivery channels, implicitly Email 0 and Lync 1.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object
{
    public enum SendType
    {
        Email,
        Lync
    }
}

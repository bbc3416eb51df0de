/*
 * One user's delivery channel, report audience and receivers string for notifications.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object
{
    public class UserSetting
    {
        public SendType SendType { get; set; }
        public ReportRecipient Report { get; set; }
        public string Receivers { get; set; }
    }
}

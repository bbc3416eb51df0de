/*
 * Mail server settings for notifications: sender, server and port, login name and password, SSL
 * and secure password switches, and a Useable flag.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object
{
    public class NotificationSettingDto
    {
        public string Sender { get; set; }
        public string OutgoingMailServer { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool SslAuthentication { get; set; }
        public bool SecurePasswordAuthentication { get; set; }
        public bool Useable { get; set; }
    }
}

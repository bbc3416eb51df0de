/*
 * Holds notification settings: user settings, a send-all-log choice, report levels for summary,
 * detail and all-log sends, content type and mail priority.
 */
using System.Collections.Generic;
using System.Net.Mail;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object;

namespace RalmeNo.GCommon.Contract.Server.Common
{
    public class NotificationDto
    {
        public string Id { get; set; }

        public List<UserSetting> UserSettings { get; set; }

        public SendLog SendAllLog { get; set; }

        public ReportLevel SummaryReportLevels { get; set; }

        public ReportLevel DetailReprotLevels { get; set; }

        public ReportLevel SendAllLogLevels { get; set; }

        public ContentType ContentType { get; set; }

        /// <summary>
        /// This is the System.Net.Mail enum, whose zero value Normal applies when unset.
        /// </summary>
        public MailPriority Priority { get; set; }
    }
}

/*
 * Bundles one notification send: notification and setting objects, job id and detail map, subject,
 * title, template, images, services and an attachment stream with its name.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object;

namespace RalmeNo.GCommon.Contract.Server.Common.Notification.Object
{
    public class NotificationMessage
    {
        public NotificationDto Notification { get; set; }

        public NotificationSettingDto NotificationSetting { get; set; }

        public string JobId { get; set; }

        public string AttachmentName { get; set; }

        public string Subject { get; set; }

        public string Title { get; set; }

        public Dictionary<string, string> JobDetailMap { get; set; }

        /// <summary>
        /// IgnoreDataMember keeps the stream out of data-contract serialization. A stream set here
        /// is therefore not carried through INotificationSender's WCF operations, and it arrives
        /// null on the far side.
        /// </summary>
        [IgnoreDataMember]
        public Stream Attachment { get; set; }

        public int JobReportType { get; set; }

        public EmailTemplate EmailTemplate { get; set; }

        public List<string> JobUseServices { get; set; }

        public List<ImageDto> Images { get; set; }
    }
}

/*
 * Carries one outgoing email: subject, title, and a body with its content type and template. It
 * also holds receiver, cc and bcc strings, an attachment with its name, embedded images, and the
 * job and notification profile it belongs to.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Common.Notification.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object
{
    /// <summary>
    /// DetailMap is declared as object, so this KnownType lets it carry a Dictionary&lt;string,
    /// object&gt;; values inside that dictionary must themselves be types the serializer already
    /// knows.
    /// </summary>
    [KnownType(typeof(Dictionary<string, object>))]
    public class EmailMessageDto
    {
        public string Subject { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public ContentType ContentType { get; set; }
        public EmailTemplate EmailTemplate { get; set; }
        public string Receivers { get; set; }
        public string CcReceivers { get; set; }
        public string BccReceivers { get; set; }
        public object DetailMap { get; set; }
        public byte[] Attachment { get; set; }
        public string AttachmentName { get; set; }
        public string JobId { get; set; }
        public string NotificationProfileId { get; set; }
        public List<string> JobUseServices { get; set; }
        public List<ImageDto> Images { get; set; }
    }
}

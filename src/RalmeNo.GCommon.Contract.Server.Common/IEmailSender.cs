/*
 * WCF contract for sending EmailMessageDto messages as plain emails or notifications.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object;

namespace RalmeNo.GCommon.Contract.Server.Common
{
    [ServiceContract]
    public interface IEmailSender
    {
        [OperationContract]
        void SendEmail(EmailMessageDto emailDto);

        [OperationContract]
        void SendNotification(EmailMessageDto notificationMessage);

        /// <summary>
        /// Takes attachment and log-email flags, the message, a module name, an error message and
        /// an explicit receiver list, and returns nothing.
        /// </summary>
        [OperationContract]
        void BeginSendEmail(bool hasAttacment, bool isLogEmail, EmailMessageDto emailMessageDto, string moduleName, string errorMsg, List<string> receivers);
    }
}

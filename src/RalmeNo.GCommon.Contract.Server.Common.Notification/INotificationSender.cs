/*
 * WCF contract with three send operations, general, email and SMS, each taking a whole
 * NotificationMessage. None returns a result, so failures reach callers only as exceptions or
 * faults.
 */
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.Common.Notification.Object;

namespace RalmeNo.GCommon.Contract.Server.Common.Notification
{
    [ServiceContract]
    public interface INotificationSender
    {
        [OperationContract]
        void SendNotification(NotificationMessage notificationMessage);

        [OperationContract]
        void SendEmailNotification(NotificationMessage notificationMessage);

        [OperationContract]
        void SendSMSNotification(NotificationMessage notificationMessage);
    }
}

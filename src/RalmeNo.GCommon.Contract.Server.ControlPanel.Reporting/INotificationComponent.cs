/*
 * WCF contract that takes a module subject, title or format string and returns a string for each.
 */
using System.ServiceModel;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting
{
    [ServiceContract]
    public interface INotificationComponent
    {
        [OperationContract]
        string GetSubject(string moduleSubject);

        [OperationContract]
        string GetTitle(string moduleTitle);

        [OperationContract]
        string GetFormatString(string format);
    }
}

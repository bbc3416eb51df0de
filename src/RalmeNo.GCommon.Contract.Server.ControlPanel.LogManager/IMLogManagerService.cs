/*
 * WCF contract for the log manager. It starts a run for a list of service ids with notification
 * settings, saves log levels keyed by string along with LogManagerDto settings, reads those
 * settings back, and looks up a job id for a set of services.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager
{
    [ServiceContract]
    public interface IMLogManagerService
    {
        [OperationContract]
        string RunNow(List<string> serviceId, NotificationDto notificationDto);

        [OperationContract]
        void Save(Dictionary<string, int> loglevel, LogManagerDto dto);

        [OperationContract]
        LogManagerDto GetSystemSettings();

        [OperationContract]
        string GetLogJobIdByService(List<string> services);
    }
}

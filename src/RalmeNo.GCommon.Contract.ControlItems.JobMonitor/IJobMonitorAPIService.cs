/*
 * WCF contract with one operation that loads a BaseJobDto by job id. Only members marked
 * OperationContract are exposed to clients.
 */
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.ControlItems.JobMonitor
{
    [ServiceContract]
    public interface IJobMonitorAPIService
    {
        [OperationContract]
        BaseJobDto LoadJob(string jobID);
    }
}

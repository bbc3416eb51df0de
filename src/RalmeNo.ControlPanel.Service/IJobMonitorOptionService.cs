/*
 * Declares a single lookup that returns the BaseJobDto for a job id string.
 */
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlPanel.Service
{
    public interface IJobMonitorOptionService
    {
        BaseJobDto LoadJobById(string jobId);
    }
}

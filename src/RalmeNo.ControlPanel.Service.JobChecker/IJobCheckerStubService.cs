/*
 * SubJobManager.Notification calls Run, passing serial true only for a SimpleSerialModel.
 */
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlPanel.Service.JobChecker
{
    public interface IJobCheckerStubService
    {
        void Run(BaseJobDto mainJob, bool serial);
    }
}

/*
 * Forwards notifications to the injected checker; the host's service-class filter names this class
 * explicitly, since it implements no interface.
 */
using RalmeNo.ControlPanel.Service.JobChecker.Model;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlPanel.Service.JobChecker
{
    public class SubJobManager
    {
        public IJobCheckerStubService JobCheckerStubService { get; set; }

        public void Notification(BaseJobDto mainJob, object model)
        {
            JobCheckerStubService.Run(mainJob, model is SimpleSerialModel);
        }
    }
}

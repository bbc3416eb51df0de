using System;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlPanel.Service.JobChecker
{
    public class SubJobManager
    {
        public void Notification(BaseJobDto mainJob, object model)
        {
            throw new NotImplementedException("issue 8");
        }
    }
}

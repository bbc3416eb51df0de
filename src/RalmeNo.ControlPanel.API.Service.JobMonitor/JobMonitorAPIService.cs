/*
 * Loads a single job by id for the job monitor API by delegating to the injected option service.
 * The service property has a private getter, so an injector can set it but code outside the class
 * cannot read it.
 */
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using System.ServiceModel.Activation;
using RalmeNo.ControlPanel.Service;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.ControlItems.JobMonitor;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;
using RalmeNo.GCommon.Contract.Server.ControlPanel.TaskOptions.Object;
using RalmeNo.GCommon.Contract.Server.Service;
using RalmeNo.GCommon.Utility;
using RalmeNo.ControlPanel.Resource.I18N;

namespace RalmeNo.ControlPanel.API.Service.JobMonitor
{
    public class JobMonitorAPIService : IJobMonitorAPIService
    {
        public IJobMonitorOptionService JobMonitorOptionService { private get; set; }

        public BaseJobDto LoadJob(string jobID)
        {
            return JobMonitorOptionService.LoadJobById(jobID);
        }
    }
}

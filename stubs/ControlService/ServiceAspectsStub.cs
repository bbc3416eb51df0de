// Stand-in for the product modules that keep data in a media service's cache and are told of registered services:
// a service's cache setting is in use while an unfinished sub job's context names the service; a notice is logged.
using System.Linq;
using RalmeNo.Common;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Service;

namespace RalmeNo.ControlService.Stub
{
    public class ServiceAspectsStub : ICacheSettingValidateAspect, IServiceAspect
    {
        private static readonly AveLogger Logger = AveLogger.GetInstance(typeof(ServiceAspectsStub));

        private static readonly int[] Unfinished = { (int)JobState.Init, (int)JobState.Waiting, (int)JobState.Running };

        private readonly ControlServiceRecords records;

        public ServiceAspectsStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public bool ValidateUsedCacheSetting(string serviceId)
        {
            return records.Find<SubJobDto>(s => Unfinished.Contains(s.State))
                .Any(s => records.First<JobContextDto>(c => c.JobId == s.Id && c.Content != null && c.Content.Contains(serviceId)) != null);
        }

        public void Notify(AspectMessageDto message)
        {
            Logger.Info("service registered or updated: id = {0}, name = {1}", message.Service.Id, message.Service.Name);
        }
    }
}

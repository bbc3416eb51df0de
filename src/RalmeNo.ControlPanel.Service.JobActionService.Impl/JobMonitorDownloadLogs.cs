/*
 * Turns a job query into a log download: it forwards the file name, adds each sub job's context
 * content as a service key, and passes the collection to the LogManagerService property.
 */
using System.Collections.Specialized;
using System.IO;
using RalmeNo.ControlPanel.Contract;
using RalmeNo.ControlPanel.Service.LogManager;
using RalmeNo.GCommon.Contract.Server.Common.Download;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlPanel.Service.JobActionService.Impl
{
    /// <summary>
    /// Downloads the logs that a log manager job collected: its sub jobs' contexts name the services.
    /// </summary>
    public class JobMonitorDownloadLogs : IDownloadable
    {
        public ISystemOptionStubService SystemOptionStubService { get; set; }

        public LogManagerService LogManagerService { get; set; }

        public Stream GetDownloadStream(NameValueCollection queryString)
        {
            var services = new NameValueCollection { { "fileName", queryString["fileName"] } };
            foreach (SubJobDto subJob in SystemOptionStubService.GetAllSubJobsByParentJobID(queryString["jobId"]))
            {
                // Must run before the next line reads JobContext, since this call is relied on to
                // fill it.
                SystemOptionStubService.LoadJobContext(subJob);
                // Only the keys matter here; the values stay empty.
                services.Add(subJob.JobContext.Content, "");
            }
            return LogManagerService.GetDownloadStream(services);
        }

        public void DownloadCompleted(NameValueCollection queryString)
        {
            // Forwards the original query, not the service collection built above.
            LogManagerService.DownloadCompleted(queryString);
        }
    }
}

// Stand-in for the Control Service's job report downloads, by report type: the report of a stored job is a zip
// holding a CSV line of the job (see ControlServiceRecords).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using Ionic.Zip;
using RalmeNo.GCommon.Contract.Server.Common.Download;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlService.Stub
{
    public class JobReportDownloadables : Dictionary<int, IDownloadable>
    {
        public JobReportDownloadables(ControlServiceRecords records)
        {
            Add(0, new JobReportDownloader(records));
        }
    }

    public class JobReportDownloader : IDownloadable
    {
        private readonly ControlServiceRecords records;

        public JobReportDownloader(ControlServiceRecords records)
        {
            this.records = records;
        }

        public Stream GetDownloadStream(NameValueCollection queryString)
        {
            BaseJobDto job = records.First<BaseJobDto>(j => j.Id == queryString["jobId"]);
            if (job == null)
            {
                return null;
            }
            var stream = new MemoryStream();
            using (var zip = new ZipFile())
            {
                zip.AddEntry(job.Id + ".csv", "Id,Type,State,Category\r\n" + string.Join(",", job.Id, job.Type, job.State, job.Category));
                zip.Save(stream);
            }
            return stream;
        }

        public void DownloadCompleted(NameValueCollection queryString)
        {
        }
    }
}

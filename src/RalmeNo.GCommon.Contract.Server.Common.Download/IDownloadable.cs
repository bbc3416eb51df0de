/*
 * Implementers build a download stream from query-string values. DownloadCompleted receives the
 * same kind of collection.
 */
using System.Collections.Specialized;
using System.IO;

namespace RalmeNo.GCommon.Contract.Server.Common.Download
{
    public interface IDownloadable
    {
        Stream GetDownloadStream(NameValueCollection queryString);

        void DownloadCompleted(NameValueCollection queryString);
    }
}

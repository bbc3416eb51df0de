/*
 * Sends one notification email to a list of receivers, optionally with a zipped job report or log
 * package attached, and falls back to a plainer message when that fails. Run drives the flow. It
 * calls SendEmail with the attachment flag, and on any exception logs it and calls SendEmail again
 * without an attachment, carrying a notice in _errorMsg that explains why nothing is attached. The
 * attachment helpers store their download request in _nvc, so Run's finally block can tell
 * Downloadable the download has completed, whichever path was taken.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net.Mail;
using System.Reflection;

using RalmeNo.ControlPanel.API.I18N;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Common.Notification.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager;
using RalmeNo.GCommon.Utility;
using RalmeNo.GCommon.Contract.Server.Common.Download;


namespace RalmeNo.ControlPanel.API.Service.Notification
{
    public class SendEmailThread
    {
        #region Fields



        private static readonly AveLogger logger = AveLogger.GetInstance(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Parameters of the last download request made through Downloadable. It stays null until
        /// an attachment helper requests a stream, and Run then passes it to DownloadCompleted.
        /// </summary>
        private NameValueCollection _nvc;

        #endregion



        #region Properties

        public NotificationMessage NotificationMessage { get; set; }

        public List<string> Receivers { get; set; }

        /// <summary>
        /// When true, the first attempt tries to attach a file, and IsLogEmail picks between the
        /// log package and the job report.
        /// </summary>
        public bool HasAttacment { get; set; }

        public bool IsLogEmail { get; set; }

        public IDownloadable Downloadable { get; set; }

        public string ModuleName { get; set; }

        /// <summary>
        /// Notice text passed into the assembled message. It is empty on the first attempt and
        /// filled in before the fallback attempt, so the receiver learns why nothing is attached.
        /// </summary>
        private string _errorMsg = string.Empty;

        #endregion



        public void Run()
        {
            try
            {
                // Cleared first so that a notice left from an earlier Run does not appear in this
                // run's first message.
                if (!string.IsNullOrEmpty(_errorMsg))
                {
                    _errorMsg = string.Empty;
                }
                SendEmail(HasAttacment);
            }
            catch (Exception ex)
            {
                // SMTP failures also log the status code the client reported; any other exception
                // is logged without one.
                if (ex is SmtpException)
                {
                    var error = ((SmtpException)ex).StatusCode;
                    logger.Error(string.Format("There is a mistake to send email, errorCode = {0}", error), ex);
                }
                else
                {
                    logger.Error("There is a mistake to send email.", ex);
                }
                try
                {

                    // Keeps a notice already set by an attachment helper, such as the log variant
                    // that names the job ID, and uses the generic job report text only when none
                    // was set.
                    if (string.IsNullOrEmpty(_errorMsg))
                    {
                        _errorMsg = I18NEntity.Get("ControlPanel.API",
                                                        "The attachment size exceeds the email size limitation on the SMTP server. Please logon DocAve to view the details and download the job reports.");
                    }
                    // The retry skips attachments, so it no longer depends on the download or on
                    // the file size. If it fails too, the failure is only logged.
                    SendEmail(false);
                }
                catch (Exception exception)
                {
                    logger.Error("send failed mail error.", exception);
                }
            }
            finally
            {
                try
                {
                    // Runs after both attempts, so the download source is released whether sending
                    // succeeded or not. _nvc is non-null only once a helper has requested a
                    // download.
                    if (_nvc != null && Downloadable != null)
                    {
                        Downloadable.DownloadCompleted(_nvc);
                    }
                }
                catch (Exception exception)
                {
                    logger.Error(exception.Message, exception);
                }
            }
            
        }

        private void SendEmail(bool hasAttacment)
        {
            // An empty receiver list is not an error. The method returns before building a
            // message, so Run makes no retry.
            if (Receivers.Count <= 0)
            {
                logger.Info("receivers count = 0, don't send email.");
                return;
            }
            MailMessage mm = null;
            SmtpClient smtpClient = null;
            try
            {
                smtpClient = NotificationUtil.GetSmtpClient(NotificationMessage.NotificationSetting);
                // DefaultTemplate is mapped to the Table layout before assembly; any other
                // template is used as chosen.
                EmailTemplate template = NotificationMessage.EmailTemplate == EmailTemplate.DefaultTemplate
                                             ? EmailTemplate.Table
                                             : NotificationMessage.EmailTemplate;
                // The body is built with the current _errorMsg, which is empty on the first
                // attempt and holds the fallback notice on the retry.
                mm = NotificationUtil.AssemblyEmailMessage(NotificationMessage, ModuleName, _errorMsg, template);
                if (hasAttacment)
                {
                    if (IsLogEmail)
                    {
                        SetLogAttachment(mm);
                    }
                    else
                    {
                        // Set before the report is fetched, so that if fetching or sending throws,
                        // Run's retry already carries the job report notice.
                        _errorMsg = I18NEntity.Get("ControlPanel.API",
                                                        "The attachment size exceeds the email size limitation on the SMTP server. Please logon DocAve to view the details and download the job reports.");
                        SetDetAttachment(mm);
                    }
                }

                foreach (string receiver in Receivers)
                {
                    mm.To.Add(receiver);
                }

                logger.Debug("begin send email to {0}", string.Join(",", Receivers.ToArray()));
                smtpClient.Send(mm);
            }
            finally
            {
                // Both objects are disposed whether Send succeeded or threw.
                NotificationUtil.DisposeMailMessage(mm);
                if (smtpClient != null)
                {
                    smtpClient.Dispose();
                }
            }
        }

        private void SetDetAttachment(MailMessage mm)
        {
            Stream attachment = null;
            // An attachment stream already on the message takes priority. The job report is
            // downloaded only when none is supplied, a Downloadable is set and a job ID is
            // present.
            if (NotificationMessage != null && NotificationMessage.Attachment != null)
            {
                attachment = NotificationMessage.Attachment;
            }
            else if (Downloadable != null && !string.IsNullOrEmpty(NotificationMessage.JobId))
            {
                try
                {
                    // The request names the job and its report type, sent as the type's hash code
                    // in invariant culture. It is kept in _nvc for the later DownloadCompleted
                    // call.
                    _nvc = new NameValueCollection
                               {
                                   { "jobId", NotificationMessage.JobId },
                                   {
                                       "fileType",
                                       (NotificationMessage.JobReportType).GetHashCode().ToString(
                                           CultureInfo.InvariantCulture)
                                   }
                               };
                    attachment = Downloadable.GetDownloadStream(_nvc);
                }
                catch (Exception ex)
                {
                    logger.Error(string.Format("get job({0}) report error.", NotificationMessage.JobId), ex);
                    // Rethrown so that SendEmail fails and Run falls back to the message without
                    // an attachment.
                    throw;
                }
            }
            if (attachment != null && !string.IsNullOrEmpty(NotificationMessage.AttachmentName))
            {
                // The stream is rewound so the attachment reads from the start. The file is
                // attached as application/zip only when a name is set.
                attachment.Position = 0;
                mm.Attachments.Add(new Attachment(attachment, NotificationMessage.AttachmentName, "application/zip"));
            }
        }

        private void SetLogAttachment(MailMessage mm)
        {
            try
            {
                // The log manager service is resolved by type name at call time and asked for the
                // log job that covers the services this job used.
                IMLogManagerService service =
                    (IMLogManagerService)RalmeNo.Common.AvePlatformModuleAndServiceManager.ResolveInstance("RalmeNo.ControlPanel.Service.LogManager.LogManagerService");
                string jobId = service.GetLogJobIdByService(NotificationMessage.JobUseServices);
                // The notice includes that job ID, so receivers of the fallback email can find the
                // logs.
                _errorMsg = I18NEntity.Get("ControlPanel.API",
                                                "The attachment size exceeds the email size limitation on the SMTP server. Please logon DocAve to view the details and download the logs according to the job ID: {0}.", jobId);
                // The zip name carries the current local time, formatted by
                // AveDateTimeUtility.ConvertToType002.
                string logName = string.Format("LogManager-AllLog{0}.zip",AveDateTimeUtility.ConvertToType002(DateTime.Now));
                _nvc = new NameValueCollection
                           {
                               { "jobId", jobId },
                               { "fileName", logName }
                           };
                Stream downStream = Downloadable.GetDownloadStream(_nvc);
                mm.Attachments.Add(new Attachment(downStream, logName, "application/zip"));
            }
            catch (Exception ex)
            {
                // Rethrown so that Run retries without the attachment, keeping the log notice set
                // above.
                logger.Error("collect log file failed.", ex);
                throw;
            }
        }

    }
}

/*
 * Sends job notification emails over SMTP, either one prepared message through the public
 * SendEmail or up to three messages per job through SendNotification: a summary, a detail report
 * with an attachment, and a log email. SendNotification loads the job and the notification
 * profile, splits the profile's user settings into receiver lists, tests each list against the job
 * state with NotificationUtil.CheckSendRule, and hands each list that passes to BeginSendEmail.
 * BeginSendEmail wraps the private SendEmail and, if the first attempt throws, retries once
 * without the attachment and with a localized message. The tempNvc field carries the download
 * request from SetDetAttachment to BeginSendEmail's finally block, and every call on the same
 * instance uses that one field.
 */
using RalmeNo.Common;
using RalmeNo.ControlPanel.API.I18N;
using RalmeNo.ControlPanel.Contract;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.AveModuleContract.ModuleContract.DocAvePlatform.ControlPanel;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Common.Download;
using RalmeNo.GCommon.Contract.Server.Common.Profile;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object;
using RalmeNo.GCommon.Utility;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net.Mail;
using System.Reflection;

namespace RalmeNo.ControlPanel.API.Service.Notification
{
    public class EmailSender : IEmailSender
    {
        /// <summary>
        /// One static logger shared by all instances, named after the declaring type.
        /// </summary>
        private static AveLogger logger = AveLogger.GetInstance(MethodBase.GetCurrentMethod().DeclaringType);
        private INotificationStubService notificationService;
        /// <summary>
        /// Must be set before SendEmail or SendNotification runs, because both dereference it
        /// without a null check to read the notification setting and to load jobs.
        /// </summary>
        public INotificationStubService NotificationService
        {
            get { return notificationService; }
            set { notificationService = value; }
        }
        private IDownloadable downloadable;
        /// <summary>
        /// Optional; when null, SetDetAttachment cannot fetch a job report and BeginSendEmail skips
        /// the DownloadCompleted call.
        /// </summary>
        public IDownloadable Downloadable
        {
            get { return downloadable; }
            set { downloadable = value; }
        }
        private IMAuthorisedProfileService profileService;
        private IMAuthorisedProfileService ProfileService
        {
            // Resolved by type name on first use and cached; if resolution returns null the field
            // stays null and the next access tries again.
            get { return profileService ?? (profileService = (IMAuthorisedProfileService)AvePlatformModuleAndServiceManager.ResolveInstance("RalmeNo.Common.Profile.Impl.AuthorisedProfileServiceImpl")); }
        }
        /// <summary>
        /// Sends the message exactly as built by the caller. When no setting exists or it is not
        /// Useable, the message is logged and dropped without error, while send failures are logged
        /// and rethrown to the caller.
        /// </summary>
        public void SendEmail(EmailMessageDto emailDto)
        {
            if (emailDto == null)
            {
                logger.Warn("email is null.");
                return;
            }
            logger.Info(string.Format("begin send email, body = {0}, receivers = {1}, subject = {2}, title = {3}, EmailType = {4}, attachmentName = {5}, detailMap = {6}",
                  emailDto.Body, emailDto.Receivers, emailDto.Subject, emailDto.Title, emailDto.EmailTemplate, emailDto.AttachmentName, emailDto.DetailMap));

            // The setting is read again on every call rather than cached, so a newly saved setting
            // takes effect on the next send.
            NotificationSettingDto settingDto = NotificationService.GetNotificationSetting();
            if (settingDto != null && settingDto.Useable)
            {
                try
                {
                    NotificationUtil.SendSyncEmail(settingDto, emailDto);
                }
                catch (Exception e)
                {
                    logger.Error("send email failed", e);
                    throw;
                }
            }
            else
            {
                logger.Info("can't send email before save the notification setting");
            }
        }


        /// <summary>
        /// CheckParams returns true to mean reject, so a null message is logged and ignored here
        /// instead of throwing.
        /// </summary>
        public void SendNotification(EmailMessageDto notificationMessage)
        {
            if (CheckParams(notificationMessage))
            {
                logger.Info("SendEmailNotification does not conform to the rules");
                return;
            }
            logger.Info(string.Format("begin send email, body = {0}, receivers = {1}, subject = {2}, title = {3}, EmailType = {4}, attachmentName = {5}, detailMap = {6}",
                    notificationMessage.Body, notificationMessage.Receivers, notificationMessage.Subject, notificationMessage.Title, notificationMessage.EmailTemplate, notificationMessage.AttachmentName, notificationMessage.DetailMap));
            // Defaults used when JobId is empty or the job is not found: the state counts as
            // Finished, the module name is empty, and the log email is allowed.
            bool isCollectLog = false;
            BaseJobDto jobDto = null;
            int jobState = (int)JobState.Finished;
            string moduleName = string.Empty;
            if (!string.IsNullOrEmpty(notificationMessage.JobId))
            {
                jobDto = NotificationService.LoadJobById(notificationMessage.JobId);
                if (jobDto != null)
                {
                    // A log-manager job keeps its attachment and suppresses the separate log
                    // email. Any other job has its attachment cleared, so the detail email falls
                    // through to fetching the report from Downloadable by JobId in
                    // SetDetAttachment.
                    if (jobDto.Type == LogManager.JOB_TYPE_LOG_MANAGER)
                    {
                        isCollectLog = true;
                    }
                    else
                    {
                        notificationMessage.Attachment = null;
                    }
                    jobState = jobDto.State;
                    moduleName = NotificationUtil.GenerateModuleName(jobDto);
                }
            }
            // A null or empty profile id, an unknown id, or a profile whose content is not a
            // NotificationDto all end the call with nothing sent.
            NotificationDto notification = GetNotificationById(notificationMessage.NotificationProfileId);
            if (notification == null)
            {
                logger.Warn("notification is null, can't send email");
                return;
            }
            // Summary receivers are email settings marked Sum. Detail receivers are email settings
            // marked Detail or All. Log receivers are every user setting, of any SendType, when
            // SendAllLog is Yes, and otherwise the same set as the detail receivers. For example,
            // an email user marked Sum receives the log email only when SendAllLog is Yes.
            List<string> summaryReceivers = NotificationUtil.GetReceivers(notification.UserSettings.FindAll(e => e.SendType == SendType.Email && e.Report == ReportRecipient.Sum));
            List<string> detailReceivers = NotificationUtil.GetReceivers(notification.UserSettings.FindAll(e => e.SendType == SendType.Email && (e.Report == ReportRecipient.Detail || e.Report == ReportRecipient.All)));
            List<string> receivers = NotificationUtil.GetReceivers(notification.SendAllLog == SendLog.Yes ? notification.UserSettings : notification.UserSettings.FindAll(e => e.SendType == SendType.Email && (e.Report == ReportRecipient.Detail || e.Report == ReportRecipient.All)));

            // The sends run one after another on this thread. BeginSendEmail catches its own
            // failures, so a failed summary send does not stop the detail or log sends.
            if (summaryReceivers.Count > 0 && NotificationUtil.CheckSendRule(jobState, notification.SummaryReportLevels))
            {
                logger.Info("begin send summary email message.");
                BeginSendEmail(false, false, notificationMessage, moduleName, null, summaryReceivers);
            }
            if (detailReceivers.Count > 0 && NotificationUtil.CheckSendRule(jobState, notification.DetailReprotLevels))
            {
                logger.Info("begin send detail email message.");
                BeginSendEmail(true, false, notificationMessage, moduleName, null, detailReceivers);
            }
            if (receivers.Count > 0)
            {
                // The log email goes out when the job state matches SendAllLogLevels or when
                // SendAllLog is Yes regardless of state, but never for a log-manager job.
                if (NotificationUtil.CheckSendRule(jobState, notification.SendAllLogLevels) || notification.SendAllLog == SendLog.Yes)
                {
                    if (!isCollectLog)
                    {
                        logger.Info("begin send log email message.");
                        BeginSendEmail(true, true, notificationMessage, moduleName, null, receivers);
                    }
                }
            }

        }
        private NotificationDto GetNotificationById(string id)
        {
            if (!string.IsNullOrEmpty(id))
            {

                ProfileDto profile = ProfileService.Load<NotificationDto>(id);
                if (profile != null && profile.Content is NotificationDto)
                    return profile.Content as NotificationDto;
            }
            return null;
        }

        /// <summary>
        /// Set by SetDetAttachment when it fetches a report from Downloadable, then read and reset
        /// to null by BeginSendEmail's finally block.
        /// </summary>
        private NameValueCollection tempNvc;

        #region NotificationService Impl

        /// <summary>
        /// Public wrapper that never lets a send failure escape. After the first check, errorMsg is
        /// always empty or null, so the first attempt carries no error text; a failure triggers one
        /// retry without the attachment and with the localized size-limit message. A failure of the
        /// retry is only logged.
        /// </summary>
        public void BeginSendEmail(bool hasAttacment, bool isLogEmail, EmailMessageDto emailMessageDto, string moduleName, string errorMsg, List<string> receivers)
        {
            try
            {
                try
                {
                    if (!string.IsNullOrEmpty(errorMsg))
                    {
                        errorMsg = string.Empty;
                    }
                    SendEmail(hasAttacment, isLogEmail, emailMessageDto, moduleName, errorMsg, receivers);
                }
                catch (Exception e)
                {
                    // SMTP failures log their StatusCode so the server's reason can be told apart
                    // from other exceptions.
                    if (e is SmtpException)
                    {
                        SmtpStatusCode errorCode = ((SmtpException)e).StatusCode;
                        logger.Error(string.Format("There is a mistake to send email, errorCode = {0}", errorCode), e);
                    }
                    else
                    {
                        logger.Error("There is a mistake to send email.", e);
                    }
                    try
                    {
                        if (string.IsNullOrEmpty(errorMsg))
                        {
                            errorMsg = I18NEntity.Get("ControlPanel.API",
                               "The attachment size exceeds the email size limitation on the SMTP server. Please logon DocAve to view the details and download the job reports.");
                        }

                        // The retry keeps isLogEmail but passes hasAttacment false, so neither the
                        // report nor the log archive is fetched again.
                        SendEmail(false, isLogEmail, emailMessageDto, moduleName, errorMsg, receivers);
                    }
                    catch (Exception ex)
                    {
                        logger.Error("send failed mail error.", ex);
                    }
                }
            }
            finally
            {
                // Runs whether or not either attempt succeeded, so a report stream fetched for the
                // detail email is always released. The field is then cleared so a later call
                // cannot release the same request twice.
                try
                {
                    if (this.tempNvc != null && this.Downloadable != null)
                        this.Downloadable.DownloadCompleted(this.tempNvc);
                }
                catch (Exception e)
                {
                    logger.Error(e.Message, e);
                }
                this.tempNvc = null;
            }
        }
        /// <summary>
        /// Builds a fresh SmtpClient and MailMessage for each call and disposes both in the finally
        /// block, even when a receiver address or the send throws. It returns without sending when
        /// there are no receivers or the setting is missing or not Useable.
        /// </summary>
        private void SendEmail(bool hasAttacment, bool isLogEmail, EmailMessageDto emailMessageDto, string moduleName, string errorMsg, List<string> receivers)
        {
            if (receivers == null || receivers.Count <= 0)
            {
                logger.Warn("receivers count = 0, don't send email.");
                return;
            }
            MailMessage mm = null;
            SmtpClient smtpClient = null;
            try
            {
                NotificationSettingDto notificationSetting = NotificationService.GetNotificationSetting();
                if (notificationSetting == null || !notificationSetting.Useable)
                {
                    logger.Info("notification send email setting is off, can't send email.");
                    return;
                }

                smtpClient = NotificationUtil.GetSmtpClient(notificationSetting);
                mm = NotificationUtil.AssemblyEmailMessage(notificationSetting, emailMessageDto, moduleName, errorMsg);

                // hasAttacment false means no attachment. Otherwise isLogEmail chooses between the
                // job's detail report and the collected log archive.
                if (hasAttacment)
                {
                    if (!isLogEmail)
                    {
                        Stream attachment = null;
                        // An empty byte array counts as no attachment, which sends
                        // SetDetAttachment to Downloadable instead.
                        if (emailMessageDto.Attachment != null && emailMessageDto.Attachment.Length > 0)
                        {
                            attachment = new MemoryStream(emailMessageDto.Attachment);
                        }
                        SetDetAttachment(mm, emailMessageDto.JobId, emailMessageDto.AttachmentName, attachment);
                    }
                    else
                    {
                        SetLogAttachment(mm, emailMessageDto);
                    }
                }
                foreach (string item in receivers)
                {
                    // MailAddressCollection.Add parses each address, so a malformed receiver
                    // throws here before anything is sent, and BeginSendEmail then retries without
                    // the attachment.
                    mm.To.Add(item);
                }
                logger.Debug("begin send email to " + string.Join(",", receivers.ToArray()));
                smtpClient.Send(mm);
            }
            finally
            {
                NotificationUtil.DisposeMailMessage(mm);
                if (smtpClient != null)
                {
                    smtpClient.Dispose();
                }
            }
        }

        /// <summary>
        /// The caller's stream is used only when attachmentName is also non-empty; otherwise the
        /// report is requested from Downloadable by jobId and stored in tempNvc for release later.
        /// A fetch error is rethrown so BeginSendEmail retries without the attachment. If the name
        /// is still empty after fetching, the stream is not attached and the email goes out without
        /// it.
        /// </summary>
        private void SetDetAttachment(MailMessage mm, string jobId, string attachmentName, Stream attachment)
        {

            Stream report = null;
            if (!string.IsNullOrEmpty(attachmentName) && attachment != null)
            {
                report = attachment;
            }
            else if (this.Downloadable != null && !string.IsNullOrEmpty(jobId))
            {
                try
                {
                    tempNvc = new NameValueCollection();
                    tempNvc.Add("jobId", jobId);
                    tempNvc.Add("fileType", "0");
                    report = this.Downloadable.GetDownloadStream(tempNvc);
                }
                catch (Exception e)
                {
                    logger.Error(string.Format("get job({0}) report error.", jobId), e);
                    throw;
                }
            }
            if (report != null && !string.IsNullOrEmpty(attachmentName))
            {
                // The stream is rewound so the attachment is read from its first byte, which
                // requires a seekable stream; a non-seekable stream throws NotSupportedException
                // here.
                report.Position = 0;
                mm.Attachments.Add(new Attachment(report, attachmentName, "application/zip"));
            }
            else
            {
                logger.Warn(string.Format("stream is null or attachmentName is null, stream = {0}, attachmentName = {1}", report, attachmentName));
            }
        }
        /// <summary>
        /// Resolves the log manager service and the log download service by type name on every
        /// call. It finds the log-collection job for the message's JobUseServices, names the
        /// archive with the current local time, attaches the stream as a zip, and signals
        /// DownloadCompleted for that request itself rather than through tempNvc. Any failure is
        /// logged and rethrown.
        /// </summary>
        private void SetLogAttachment(MailMessage mm, EmailMessageDto messageDto)
        {
            try
            {
                string collectLogJobId;
                string filename;
                var logService = (IMLogManagerService)(AvePlatformModuleAndServiceManager.ResolveInstance("RalmeNo.ControlPanel.Service.LogManager.LogManagerService"));
                var logDownload = (IDownloadable)(AvePlatformModuleAndServiceManager.ResolveInstance("RalmeNo.ControlPanel.Service.JobActionService.Impl.JobMonitorDownloadLogs"));

                collectLogJobId = logService.GetLogJobIdByService(messageDto.JobUseServices);

                filename = string.Format("LogManager-AllLog{0}.zip", AveDateTimeUtility.ConvertToType002(DateTime.Now));
                NameValueCollection att = new NameValueCollection { { "jobId", collectLogJobId }, { "fileName", filename } };
                Stream logAttachment = logDownload.GetDownloadStream(att);
                mm.Attachments.Add(new Attachment(logAttachment, filename, "application/zip"));
                logDownload.DownloadCompleted(att);

            }
            catch (Exception ex)
            {
                logger.Error("collect log file failed.", ex);
                throw;
            }

        }

        /// <summary>
        /// True means the message must be skipped; only a null message is rejected here.
        /// </summary>
        private bool CheckParams(EmailMessageDto notificationMessage)
        {
            if (notificationMessage == null)
            {
                logger.Info("parameter notificationMessage is null");
                return true;
            }
            return false;
        }
        #endregion

    }
}

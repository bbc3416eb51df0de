/*
 * Dispatches a notification message to its email and Lync recipients, starting a background
 * SendEmailThread for each email that has to go out. SendNotification checks the profile's user
 * settings for email and Lync entries and calls SendEmailNotification and SendSMSNotification for
 * whichever kinds are present. SendEmailNotification splits the user settings into summary, detail
 * and log receiver lists, tests each against the job state with NotificationUtil.CheckSendRule,
 * and gives each passing list its own thread. Detail threads take their downloader from
 * IDownloadables by the message's JobReportType, and log threads use LogManagerDownloader.
 * CheckParams validates the message first and fills in NotificationSetting from
 * NotificationService when it is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using RalmeNo.ControlPanel.Contract;
using RalmeNo.ControlPanel.API.I18N;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.AveModuleContract.ModuleContract.DocAvePlatform.ControlPanel;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Common.Download;
using RalmeNo.GCommon.Contract.Server.Common.Notification;
using RalmeNo.GCommon.Contract.Server.Common.Notification.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object;
using RalmeNo.GCommon.Utility;
using RalmeNo.GCommon.Contract.Server.Common.Profile;
using RalmeNo.Common;

namespace RalmeNo.ControlPanel.API.Service.Notification
{
    public class NotificationSender : INotificationSender
    {
        private static AveLogger logger = AveLogger.GetInstance(MethodBase.GetCurrentMethod().DeclaringType);
        private INotificationStubService notificationService;
        public INotificationStubService NotificationService
        {
            get { return notificationService; }
            set { notificationService = value; }
        }
        /// <summary>
        /// Keyed by the integer value of JobReportType. A detail email for a report type with no
        /// entry throws KeyNotFoundException on the caller's thread before any detail thread
        /// starts.
        /// </summary>
        private Dictionary<int, IDownloadable> iDownloadables;

        public Dictionary<int, IDownloadable> IDownloadables
        {
            get { return iDownloadables; }
            set { iDownloadables = value; }
        }
        /// <summary>
        /// Handed to every log-email thread without a null check.
        /// </summary>
        private IDownloadable logManagerDownloader;

        public IDownloadable LogManagerDownloader
        {
            get { return logManagerDownloader; }
            set { logManagerDownloader = value; }
        }

        /// <summary>
        /// Unlike the other entry points, a null message throws ArgumentNullException instead of
        /// being logged and ignored. The email and Lync checks are independent, so a profile with
        /// both kinds of settings triggers both paths.
        /// </summary>
        public void SendNotification(NotificationMessage notificationMessage)
        {
            if (notificationMessage == null)
            {
                throw new ArgumentNullException("notificationMessage");
            }
            logger.Info(string.Format("Send notificationMessage {0}", notificationMessage));
            IEnumerable<UserSetting> settings = notificationMessage.Notification?.UserSettings?.Where(u => u.SendType == SendType.Email);
            // The list is built only to test whether at least one matching setting exists; a null
            // Notification or UserSettings yields null and skips the path.
            if (settings != null && settings.ToList().Count > 0)
            {
                SendEmailNotification(notificationMessage);
            }
            settings = notificationMessage.Notification?.UserSettings?.Where(u => u.SendType == SendType.Lync);
            if (settings != null && settings.ToList().Count > 0)
            {
                SendSMSNotification(notificationMessage);
            }
        }

        #region NotificationService Impl
        /// <summary>
        /// Returns as soon as the threads are started, so send failures surface only inside
        /// SendEmailThread. All threads share this one notificationMessage instance, including any
        /// changes made to it here.
        /// </summary>
        public void SendEmailNotification(NotificationMessage notificationMessage)
        {
            if (CheckParams(notificationMessage))
            {
                logger.Debug("SendEmailNotification does not conform to the rules");
                return;
            }
            bool isCollectLog = false;
            BaseJobDto jobDto = null;
            int jobState = (int)JobState.Finished;
            string moduleName = string.Empty;
            if (!string.IsNullOrEmpty(notificationMessage.JobId))
            {
                jobDto = NotificationService.LoadJobById(notificationMessage.JobId);
                if (jobDto != null)
                {
                    if (jobDto.Type == LogManager.JOB_TYPE_LOG_MANAGER)
                    {
                        isCollectLog = true;
                    }
                    else
                    {
                        // This clears the attachment on the caller's own message object for any
                        // job that is not a log-manager job.
                        notificationMessage.Attachment = null;
                    }
                    jobState = jobDto.State;
                    moduleName = NotificationUtil.GenerateModuleName(jobDto);
                }
            }
            List<string> summaryReceivers = NotificationUtil.GetReceivers(notificationMessage.Notification.UserSettings.FindAll(e => e.SendType == SendType.Email && e.Report == ReportRecipient.Sum));
            List<string> detailReceivers = NotificationUtil.GetReceivers(notificationMessage.Notification.UserSettings.FindAll(e => e.SendType == SendType.Email && (e.Report == ReportRecipient.Detail || e.Report == ReportRecipient.All)));
            // Receiver lists follow the same rule as in EmailSender; when SendAllLog is Yes the
            // log list takes every user setting, Lync entries included.
            List<string> receivers = NotificationUtil.GetReceivers(notificationMessage.Notification.SendAllLog == SendLog.Yes ? notificationMessage.Notification.UserSettings : notificationMessage.Notification.UserSettings.FindAll(e => e.SendType == SendType.Email && (e.Report == ReportRecipient.Detail || e.Report == ReportRecipient.All)));
            if (summaryReceivers.Count > 0 && NotificationUtil.CheckSendRule(jobState, notificationMessage.Notification.SummaryReportLevels))
            {
                // Summary threads get no attachment and no downloader.
                SendEmailThread send = new SendEmailThread()
                {
                    NotificationMessage = notificationMessage,
                    HasAttacment = false,
                    Receivers = summaryReceivers,
                    ModuleName = moduleName
                };
                AveThreadUtility.StartThread(send.Run, "sendSumEmailThread");
            }
            if (detailReceivers.Count > 0 && NotificationUtil.CheckSendRule(jobState, notificationMessage.Notification.DetailReprotLevels))
            {
                // The downloader lookup happens here, synchronously, while the thread object is
                // being built.
                SendEmailThread send = new SendEmailThread()
                {
                    NotificationMessage = notificationMessage,
                    HasAttacment = true,
                    Receivers = detailReceivers,
                    Downloadable = IDownloadables[(int)notificationMessage.JobReportType],
                    ModuleName = moduleName
                };
                AveThreadUtility.StartThread(send.Run, "send Detail EmailThread");
            }
            if (receivers.Count > 0)
            {
                // The log email is allowed by a matching state or by SendAllLog being Yes, and is
                // never sent for a log-manager job.
                if (NotificationUtil.CheckSendRule(jobState, notificationMessage.Notification.SendAllLogLevels) || notificationMessage.Notification.SendAllLog == SendLog.Yes)
                {
                    if (!isCollectLog)
                    {
                        SendEmailThread send = new SendEmailThread()
                        {
                            NotificationMessage = notificationMessage,
                            Receivers = receivers,
                            ModuleName = moduleName,
                            Downloadable = LogManagerDownloader,
                            IsLogEmail = true,
                            HasAttacment = true
                        };
                        AveThreadUtility.StartThread(send.Run, "sendLogEmailThread");
                    }
                }
            }
        }

        /// <summary>
        /// Validates the message, loads the job by JobId to get the module name, and assembles the
        /// notification template from the title, content type and job detail map.
        /// </summary>
        public void SendSMSNotification(NotificationMessage notificationMessage)
        {
            if (CheckParams(notificationMessage))
            {
                logger.Debug("Send SMS Notification does not conform to the rules");
                return;
            }
            BaseJobDto jobDto = NotificationService.LoadJobById(notificationMessage.JobId);
            string moduleName = NotificationUtil.GenerateModuleName(jobDto);
            NotificationUtil.AssembleTemplate(notificationMessage.Title, (int)notificationMessage.Notification.ContentType, moduleName, notificationMessage.JobDetailMap, null, EmailTemplate.NotificationTemplate);
        }


        /// <summary>
        /// Returns true, meaning reject, for a null message, a null Notification, null or empty
        /// UserSettings, a null JobDetailMap, or a missing notification setting. When it returns
        /// false it may also have written the setting into the message, and the later sends read
        /// that value.
        /// </summary>
        private bool CheckParams(NotificationMessage notificationMessage)
        {
            if (notificationMessage == null)
            {
                logger.Info("parameter notificationMessage is null");
                return true;
            }
            if (notificationMessage.Notification == null)
            {
                logger.Info("parameter notificationMessage.Notification is null");
                return true;
            }
            if (notificationMessage.Notification.UserSettings == null || notificationMessage.Notification.UserSettings.Count == 0)
            {
                logger.Info("parameter notificationMessage.Notification.UserSettings is null or empty");
                return true;
            }
            if (notificationMessage.JobDetailMap == null)
            {
                logger.Info("parameter notificationMessage.JobDetailMap is null");
                return true;
            }
            // A message that already carries a setting keeps it; otherwise the stored setting is
            // loaded and attached, and a missing setting rejects the message.
            if (notificationMessage.NotificationSetting == null)
            {
                NotificationSettingDto setting = NotificationService.GetNotificationSetting();
                if (setting == null)
                {
                    logger.Debug("can't find Notification Setting");
                    return true;
                }
                notificationMessage.NotificationSetting = setting;
            }
            // By this point Notification, JobDetailMap and NotificationSetting are known to be
            // non-null, so every field logged here can be read safely; a null Attachment is logged
            // as length 0.
            logger.Debug(new StringBuilder()
                .Append("jobId = ").Append(notificationMessage.JobId).AppendLine()
                .Append("JobDetailMap = ").Append(notificationMessage.JobDetailMap.ToString()).AppendLine()
                .Append("subject = ").Append(notificationMessage.Subject).AppendLine()
                .Append("title = ").Append(notificationMessage.Title).AppendLine()
                .Append("attachmentName = ").Append(notificationMessage.AttachmentName).AppendLine()
                .Append("attachmentLength = ").Append(notificationMessage.Attachment == null ? 0 : notificationMessage.Attachment.Length).AppendLine()
                .Append("sender = ").Append(notificationMessage.NotificationSetting.Sender).AppendLine()
                .Append("OutgoingMailServer = ").Append(notificationMessage.NotificationSetting.OutgoingMailServer).AppendLine()
                .Append("Port = ").Append(notificationMessage.NotificationSetting.Port).AppendLine()
                .Append("ContentType = ").Append(notificationMessage.Notification.ContentType).AppendLine()
                .Append("SslAuthentication = ").Append(notificationMessage.NotificationSetting.SslAuthentication).AppendLine()
                .Append("SecurePasswordAuthentication = ").Append(notificationMessage.NotificationSetting.SecurePasswordAuthentication).ToString());
            return false;
        }
        #endregion
    }
}

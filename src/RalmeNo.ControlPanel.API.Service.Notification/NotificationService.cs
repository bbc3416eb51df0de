/*
 * Manages the notification mail settings and notification message profiles, handing storage to the
 * injected NotificationStubService. Saving a setting checks it by sending a real test e-mail over
 * SMTP and stores it only if that send succeeds. Passwords never go back to callers: reads replace
 * them with a fixed mask string, and a save that carries the mask back keeps the stored password.
 * Message create, update and delete calls return the refreshed list of Global and Service
 * profiles.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Net.Mail;
using System.Text;
using RalmeNo.GCommon;
using RalmeNo.ControlPanel.Contract;
using RalmeNo.ControlPanel.Resource.I18N;
using RalmeNo.GCommon.Contract.Server.Common;

namespace RalmeNo.ControlPanel.API.Service.Notification
{
    using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings;
    using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object;
    using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;

    public class NotificationService : INotificationService
    {
        /// <summary>
        /// One shared logger for the class, keyed by its declaring type.
        /// </summary>
        private static AveLogger logger = AveLogger.GetInstance(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Mask returned in place of the real password, and compared case-insensitively on save to
        /// mean "unchanged".
        /// </summary>
        private static string PasswordChar = "A!v@E#$p";
        /// <summary>
        /// Must be assigned before any method runs, because every operation goes through it.
        /// </summary>
        public INotificationStubService NotificationStubService { get; set; }

        /// <summary>
        /// Changes the caller's dto in place by replacing its Password. When Useable is false, the
        /// password is left as is and no mail is sent, so the result stays Success and the setting
        /// is saved unless forTest is set. When forTest is true, the setting is never saved and
        /// only the test result comes back.
        /// </summary>
        public NotificationSettingResult SaveNotificationSetting(NotificationSettingDto dto, bool forTest)
        {
            if (dto == null)
            {
                throw new ArgumentNullException("notifications setting");
            }
            NotificationSettingResult notificationSettingResult = NotificationSettingResult.Success;
            if (dto.Useable)
            {
                // Example: a dto first read through GetNotificationSetting comes back with the
                // mask. The stored password is put back in its place, so the test mail uses the
                // saved credential.
                if (string.Equals(NotificationService.PasswordChar, dto.Password, StringComparison.OrdinalIgnoreCase))
                {
                    NotificationSettingDto notificationSetting = NotificationStubService.GetNotificationSetting();
                    if (notificationSetting != null)
                    {
                        dto.Password = notificationSetting.Password;
                    }
                }
                else
                {
                    // Any other value is a newly entered password, so it is unwrapped and
                    // encrypted before the test send and the save.
                    EncryptPassword(dto);
                }
                notificationSettingResult = SendTestEmailNotification(dto);
            }
            // Only a successful test, or a disabled setting, reaches storage.
            if ((forTest == false) && (notificationSettingResult == NotificationSettingResult.Success))
            {
                notificationSettingResult = NotificationStubService.SaveNotificationSetting(dto);
            }
            return notificationSettingResult;
        }

        /// <summary>
        /// Sends the test message to the sender's own address. A null dto, a missing outgoing
        /// server or Useable being false gives InvalidParameter without any SMTP attempt.
        /// </summary>
        private NotificationSettingResult SendTestEmailNotification(NotificationSettingDto settingDto)
        {
            if (((settingDto != null) && !string.IsNullOrEmpty(settingDto.OutgoingMailServer)) && settingDto.Useable)
            {
                logger.Debug(ControlPanelResource.NotificationServicebegin_send_email_sender_smtp, settingDto.Sender, settingDto.OutgoingMailServer);
                try
                {
                    EmailMessageDto emailDto = new EmailMessageDto
                    {
                        Body = I18N.I18NEntity.Get("ControlPanel.API", "This is an e-mail message sent automatically by RalmeNo DocAve 6 while testing the settings."),
                        Subject = I18N.I18NEntity.Get("ControlPanel.API", "DocAve 6 test message"),
                        Receivers = settingDto.Sender,
                        EmailTemplate = EmailTemplate.Empty
                    };
                    NotificationUtil.SendSyncEmail(settingDto, emailDto);
                    return NotificationSettingResult.Success;
                }
                catch (SmtpException ex)
                {
                    logger.Error(ex.Message, ex);
                    return GenerateResultByStatusCode(ex.StatusCode);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message, ex);
                    return NotificationSettingResult.Failed;
                }
            }
            else
            {
                return NotificationSettingResult.InvalidParameter;
            }
        }

        /// <summary>
        /// Only SmtpStatusCode.Ok maps to Success. Every listed code, and any unlisted one through
        /// default, maps to Failed.
        /// </summary>
        private NotificationSettingResult GenerateResultByStatusCode(SmtpStatusCode smtpStatusCode)
        {
            switch (smtpStatusCode)
            {
                case SmtpStatusCode.Ok:
                    return NotificationSettingResult.Success;
                case SmtpStatusCode.HelpMessage:
                case SmtpStatusCode.SystemStatus:
                case SmtpStatusCode.ServiceReady:
                case SmtpStatusCode.ServiceClosingTransmissionChannel:
                case SmtpStatusCode.StartMailInput:
                case SmtpStatusCode.UserNotLocalWillForward:
                case SmtpStatusCode.CannotVerifyUserWillAttemptDelivery:
                case SmtpStatusCode.ServiceNotAvailable:
                case SmtpStatusCode.MailboxBusy:
                case SmtpStatusCode.LocalErrorInProcessing:
                case SmtpStatusCode.InsufficientStorage:
                case SmtpStatusCode.ClientNotPermitted:
                case SmtpStatusCode.CommandUnrecognized:
                case SmtpStatusCode.SyntaxError:
                case SmtpStatusCode.CommandNotImplemented:
                case SmtpStatusCode.BadCommandSequence:
                case SmtpStatusCode.CommandParameterNotImplemented:
                case SmtpStatusCode.MustIssueStartTlsFirst:
                case SmtpStatusCode.MailboxUnavailable:
                case SmtpStatusCode.UserNotLocalTryAlternatePath:
                case SmtpStatusCode.ExceededStorageAllocation:
                case SmtpStatusCode.MailboxNameNotAllowed:
                case SmtpStatusCode.TransactionFailed:
                default:
                    return NotificationSettingResult.Failed;
            }
        }

        /// <summary>
        /// Returns null when nothing is stored. Otherwise Password is overwritten with the mask, so
        /// the stored credential never leaves this service.
        /// </summary>
        public NotificationSettingDto GetNotificationSetting()
        {
            NotificationSettingDto notificationSettingDto = NotificationStubService.GetNotificationSetting();
            if (notificationSettingDto != null)
            {
                notificationSettingDto.Password = NotificationService.PasswordChar;
            }
            return notificationSettingDto;
        }

        /// <summary>
        /// Only the Useable flag is checked, so the masked password has no effect here.
        /// </summary>
        public bool HasUseableSetting()
        {
            NotificationSettingDto settingInDb = GetNotificationSetting();
            if ((settingInDb != null) && settingInDb.Useable)
            {
                logger.Debug(ControlPanelResource.NotificationService_has_useable_setting);
                return true;
            }
            logger.Debug(ControlPanelResource.NotificationServicecantfinduseablesetting);
            return false;
        }

        /// <summary>
        /// The log line reads Name and Content from notifyMessage after the stub call. The returned
        /// list is rebuilt by GetAllNotificationMessages rather than taken from the stub's result.
        /// </summary>
        public List<ProfileDto> CreateNotificationMessage(ProfileDto notifyMessage)
        {
            string id = NotificationStubService.CreateNotificationMessage(notifyMessage);
            logger.Debug("create notificaitonMessage, id = {0}, name = {1}, message = {2}", id, notifyMessage.Name, notifyMessage.Content);
            return GetAllNotificationMessages();
        }

        public List<ProfileDto> UpdateNotificationMessage(ProfileDto notifyMessage)
        {
            if (notifyMessage == null)
            {
                throw new ArgumentNullException("notifyMessage");
            }
            // Defaults of this message's Type are cleared before it is written, so that a message
            // flagged as default is saved after the clear.
            if (notifyMessage.IsDefault)
            {
                NotificationStubService.SetAllNotDefault(notifyMessage.Type);
            }
            // Updates go through the same stub call used for creation.
            string id = NotificationStubService.CreateNotificationMessage(notifyMessage);
            logger.Debug("update notificaitonMessage, id = {0}, name = {1}, message = {2}", id, notifyMessage.Name, notifyMessage.Content);

            return GetAllNotificationMessages();
        }

        public List<ProfileDto> DeleteNotificationMessage(List<string> ids)
        {
            NotificationStubService.DeleteNotificationMessage(ids);
            logger.Debug("delete notificaitonMessage, id = {0}", ids);
            return GetAllNotificationMessages();
        }

        /// <summary>
        /// Global profiles come first and Service profiles are appended after them. AddRange runs
        /// on the list returned for Global, so that call has to return a list.
        /// </summary>
        public List<ProfileDto> GetAllNotificationMessages()
        {
            List<ProfileDto> profiles = NotificationStubService.GetAllNotificationByType(ProfileType.Global);
            profiles.AddRange(NotificationStubService.GetAllNotificationByType(ProfileType.Service));
            return profiles;
        }

        /// <summary>
        /// The incoming password is unwrapped with CspCommunicationWrapper and decoded as UTF-8.
        /// Only a non-empty result is encrypted with NotificationUtil.EncryptedKey; an empty one is
        /// stored empty.
        /// </summary>
        private void EncryptPassword(NotificationSettingDto dto)
        {
            dto.Password = Encoding.UTF8.GetString(RalmeNo.GCommon.Utility.Cryptography.CspCommunicationWrapper.UnWrapKey(dto.Password));
            if (!string.IsNullOrEmpty(dto.Password))
            {
                dto.Password = NotificationUtil.EncryptedKey(dto.Password);
            }
        }

        /// <summary>
        /// Unlike GetAllNotificationMessages, these two getters return a single type each.
        /// </summary>
        public List<ProfileDto> GetAllServiceNotificationMessages()
        {
            return NotificationStubService.GetAllNotificationByType(ProfileType.Service);
        }

        public List<ProfileDto> GetAllGlobalNotificationMessages()
        {
            return NotificationStubService.GetAllNotificationByType(ProfileType.Global);
        }

        public ProfileDto GetNotificationMessageByProfileId(string profileId)
        {
            return NotificationStubService.GetNotificationByProfileId(profileId);
        }

        public ProfileDto GetNotificationMessage(string id)
        {
            return NotificationStubService.LoadNotificationMessage(id);
        }

        /// <summary>
        /// Passes straight through to the stub and returns its result unchanged.
        /// </summary>
        public List<ProfileDto> UpdateNotificationProfiles(List<ProfileDto> profiles)
        {
            return NotificationStubService.UpdateNotificationProfiles(profiles);
        }
    }
}

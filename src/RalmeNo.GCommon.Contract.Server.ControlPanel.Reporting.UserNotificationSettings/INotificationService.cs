/*
 * WCF contract for notification mail settings and notification messages. Mail settings can be
 * saved, with a flag marking a test save, read back, and checked for a usable entry. Messages are
 * stored as ProfileDto. They can be created, updated, deleted by id and bulk-updated, listed in
 * full, as service-only or as global sets, or fetched by profile id or by id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings
{
    [ServiceContract]
    public interface INotificationService
    {
        [OperationContract]
        NotificationSettingResult SaveNotificationSetting(NotificationSettingDto dto, bool forTest);

        [OperationContract]
        NotificationSettingDto GetNotificationSetting();

        [OperationContract]
        bool HasUseableSetting();

        /// <summary>
        /// Create, update and delete each return a list of ProfileDto rather than only the changed
        /// item.
        /// </summary>
        [OperationContract]
        List<ProfileDto> CreateNotificationMessage(ProfileDto notifyMessage);

        [OperationContract]
        List<ProfileDto> UpdateNotificationMessage(ProfileDto notifyMessage);

        [OperationContract]
        List<ProfileDto> DeleteNotificationMessage(List<string> ids);

        [OperationContract]
        List<ProfileDto> GetAllNotificationMessages();

        [OperationContract]
        List<ProfileDto> GetAllServiceNotificationMessages();

        [OperationContract]
        List<ProfileDto> GetAllGlobalNotificationMessages();

        [OperationContract]
        ProfileDto GetNotificationMessageByProfileId(string profileId);

        [OperationContract]
        ProfileDto GetNotificationMessage(string id);

        [OperationContract]
        List<ProfileDto> UpdateNotificationProfiles(List<ProfileDto> profiles);
    }
}

/*
 * Declares notification settings and profile operations; the host resolves properties of this type
 * by assignability among its created objects.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object;

namespace RalmeNo.ControlPanel.Contract
{
    public interface INotificationStubService
    {
        NotificationSettingDto GetNotificationSetting();

        BaseJobDto LoadJobById(string jobId);

        NotificationSettingResult SaveNotificationSetting(NotificationSettingDto dto);

        string CreateNotificationMessage(ProfileDto notifyMessage);

        void SetAllNotDefault(ProfileType type);

        /// <summary>
        /// Takes a list of ids and returns nothing, so callers get no outcome for each id.
        /// </summary>
        void DeleteNotificationMessage(List<string> ids);

        List<ProfileDto> GetAllNotificationByType(ProfileType type);

        ProfileDto GetNotificationByProfileId(string profileId);

        ProfileDto LoadNotificationMessage(string id);

        List<ProfileDto> UpdateNotificationProfiles(List<ProfileDto> profiles);
    }
}

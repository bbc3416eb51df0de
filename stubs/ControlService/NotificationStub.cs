// Stand-in for the Control Service's notification setting, notification profiles and job lookup (see ControlServiceRecords).
using System;
using System.Collections.Generic;
using RalmeNo.ControlPanel.Contract;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object;
using RalmeNo.GCommon.Utility;

namespace RalmeNo.ControlService.Stub
{
    public class NotificationStub : INotificationStubService
    {
        private readonly ControlServiceRecords records;

        public NotificationStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public NotificationSettingDto GetNotificationSetting()
        {
            // a copy, as the Control Service answers over the wire: callers mask its password
            NotificationSettingDto setting = records.First<NotificationSettingDto>(s => true);
            return SerializerHelper.DeserializeByDataContractSerializer<NotificationSettingDto>(SerializerHelper.SerializeByDataContractSerializer(setting));
        }

        public NotificationSettingResult SaveNotificationSetting(NotificationSettingDto dto)
        {
            records.Replace<NotificationSettingDto>(s => true, dto);
            return NotificationSettingResult.Success;
        }

        public BaseJobDto LoadJobById(string jobId)
        {
            return records.First<BaseJobDto>(j => j.Id == jobId);
        }

        public string CreateNotificationMessage(ProfileDto notifyMessage)
        {
            notifyMessage.Id = notifyMessage.Id ?? Guid.NewGuid().ToString();
            records.Replace<ProfileDto>(p => p.Id == notifyMessage.Id, notifyMessage);
            return notifyMessage.Id;
        }

        public void SetAllNotDefault(ProfileType type)
        {
            records.Find<ProfileDto>(p => p.Type == type).ForEach(p => p.IsDefault = false);
        }

        public void DeleteNotificationMessage(List<string> ids)
        {
            records.Remove<ProfileDto>(p => ids.Contains(p.Id));
        }

        public List<ProfileDto> GetAllNotificationByType(ProfileType type)
        {
            return records.Find<ProfileDto>(p => p.Type == type);
        }

        public ProfileDto GetNotificationByProfileId(string profileId)
        {
            return records.First<ProfileDto>(p => p.Id == profileId);
        }

        public ProfileDto LoadNotificationMessage(string id)
        {
            return GetNotificationByProfileId(id);
        }

        public List<ProfileDto> UpdateNotificationProfiles(List<ProfileDto> profiles)
        {
            profiles.ForEach(p => CreateNotificationMessage(p));
            return profiles;
        }
    }
}

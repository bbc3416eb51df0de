// Stand-in for the Control Service's system profiles (see ControlServiceRecords); LUNs and CIFS shares come from
// OntapItemInfo records (SourceId: the media service or the system profile), no NetApp device is contacted.
using System;
using System.Collections.Generic;
using RalmeNo.ControlPanel.Service.SystemProfile;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemProfile;
using RalmeNo.GCommon.Contract.Storage.Entity;

namespace RalmeNo.ControlService.Stub
{
    public class SystemProfileStub : ISystemProfileService
    {
        private readonly ControlServiceRecords records;

        public SystemProfileStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public string CreateSystemProfile(SystemProfileDto dto)
        {
            dto.Id = dto.Id ?? Guid.NewGuid().ToString();
            records.Add(dto);
            return dto.Id;
        }

        public string UpdateSystemProfile(SystemProfileDto dto)
        {
            records.Replace<SystemProfileDto>(p => p.Id == dto.Id, dto);
            return dto.Id;
        }

        public List<SystemProfileDto> GetAllSystemProfile()
        {
            return records.All<SystemProfileDto>();
        }

        public string DeleteSystemProfile(string id)
        {
            return DeleteSystemProfiles(new List<string> { id });
        }

        public string DeleteSystemProfiles(List<string> ids)
        {
            return records.Remove<SystemProfileDto>(p => ids.Contains(p.Id)) == ids.Count ? string.Empty : "A system profile to delete does not exist.";
        }

        public List<SystemProfileDto> GetAllSystemProfileByStatus()
        {
            return records.Find<SystemProfileDto>(p => p.IsOldRecord == 0);
        }

        public SystemProfileDto GetSystemProfileById(string id)
        {
            return records.First<SystemProfileDto>(p => p.Id == id);
        }

        public List<OntapItemInfo> LoadLuns(ServiceDto media)
        {
            return records.Find<OntapItemInfo>(i => i.SourceId == media.Id);
        }

        public List<OntapItemInfo> LoadCIFSShare(SystemProfileDto profile, string binPath)
        {
            return records.Find<OntapItemInfo>(i => i.SourceId == profile.Id);
        }
    }
}

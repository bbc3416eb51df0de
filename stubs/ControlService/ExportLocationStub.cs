// Stand-in for the Control Service's export locations: profiles of type ExportLocation (see ControlServiceRecords).
using System.Collections.Generic;
using RalmeNo.ControlPanel.Service;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;

namespace RalmeNo.ControlService.Stub
{
    public class ExportLocationStub : IExportLocationStubService
    {
        private readonly ControlServiceRecords records;

        public ExportLocationStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public ProfileDto Load(string id)
        {
            return records.First<ProfileDto>(p => p.Type == ProfileType.ExportLocation && p.Id == id);
        }

        public List<ProfileDto> GetByType(ProfileType type)
        {
            return records.Find<ProfileDto>(p => p.Type == type);
        }

        public List<ProfileDto> GetByFarmAndType(string farmId, ProfileType type)
        {
            return records.Find<ProfileDto>(p => p.Type == type && p.Farm == farmId);
        }
    }
}

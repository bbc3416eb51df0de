// Stand-in for the Control Service's user configurations (see ControlServiceRecords).
using System.Collections.Generic;
using RalmeNo.ControlPanel.Contract;
using RalmeNo.GCommon.Contract.Server.Base.Object;

namespace RalmeNo.ControlService.Stub
{
    public class UserConfigurationStub : IUserConfigurationStubService
    {
        private readonly ControlServiceRecords records;

        public UserConfigurationStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public List<UserConfigurationDto> GetByTypeAndUserName(ConfigurationType type, string userName)
        {
            return records.Find<UserConfigurationDto>(c => c.Type == type && c.Name == userName);
        }

        public List<UserConfigurationDto> GetByType(ConfigurationType type)
        {
            return records.Find<UserConfigurationDto>(c => c.Type == type);
        }

        public void Delete(string id)
        {
            records.Remove<UserConfigurationDto>(c => c.Id == id);
        }
    }
}

/*
 * Reads user configurations by type, optionally narrowed to a user name, and deletes one by id.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.Base.Object;

namespace RalmeNo.ControlPanel.Contract
{
    public interface IUserConfigurationStubService
    {
        List<UserConfigurationDto> GetByTypeAndUserName(ConfigurationType type, string userName);

        List<UserConfigurationDto> GetByType(ConfigurationType type);

        void Delete(string id);
    }
}

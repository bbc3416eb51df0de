/*
 * Declares ProfileDto lookups: one by id, plus lists filtered by ProfileType alone or by farm id
 * together with ProfileType.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;

namespace RalmeNo.ControlPanel.Service
{
    public interface IExportLocationStubService
    {
        ProfileDto Load(string id);

        List<ProfileDto> GetByType(ProfileType type);

        List<ProfileDto> GetByFarmAndType(string farmId, ProfileType type);
    }
}

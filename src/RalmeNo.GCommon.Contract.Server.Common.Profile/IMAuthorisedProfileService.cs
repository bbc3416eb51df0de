/*
 * Loads a profile by id. T appears in no parameter, so callers must name it.
 */
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;

namespace RalmeNo.GCommon.Contract.Server.Common.Profile
{
    public interface IMAuthorisedProfileService
    {
        ProfileDto Load<T>(string id);
    }
}

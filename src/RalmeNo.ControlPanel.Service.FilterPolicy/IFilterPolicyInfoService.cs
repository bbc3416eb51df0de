/*
 * Declares create, read, update and delete operations on filter policy profiles and their info
 * objects.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.FilterPolicy.Object;

namespace RalmeNo.ControlPanel.Service.FilterPolicy
{
    public interface IFilterPolicyInfoService
    {
        string CreateFilterPolicy(ProfileDto filterInfo);

        ProfileDto GetFilterPolicyById(string id);

        FilterPolicyInfo GetFilterPolicyInfoById(string filterPolicyId);

        /// <summary>
        /// Returns IList, so callers may rely only on IList members; an array satisfies IList and
        /// rejects Add.
        /// </summary>
        IList<ProfileDto> GetAllFilterPolicy();

        void DeleteFilterPolicy(string id);

        List<string> DeleteFilterPolicyByIds(List<string> ids);

        string UpdateFilterPolicy(ProfileDto filterInfo);

        /// <summary>
        /// Takes the whole profile, not only its name, and answers with a bool.
        /// </summary>
        bool GetByProfileName(ProfileDto filterInfo);

        List<NameAndIdDto> GetAllFilterNameAndId();

        IList<FilterPolicyInfo> GetAllFilterPolicyInfo();

        bool CheckEditFilter(string filterId);
    }
}

/*
 * WCF contract for filter policies carried as ProfileDto. Create and update return a string, and
 * delete takes one id or many. Reads return full profiles, FilterPolicyInfo items or NameAndIdDto
 * pairs, and two checks return bool.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.FilterPolicy.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.FilterPolicy
{
    [ServiceContract]
    public interface IMFilterPolicyInfoService
    {
        [OperationContract]
        string CreateFilterPolicy(ProfileDto filterInfo);

        [OperationContract]
        ProfileDto GetFilterPolicyById(string id);

        [OperationContract]
        FilterPolicyInfo GetFilterPolicyInfoById(string filterPolicyId);

        /// <summary>
        /// Returns IList, while the name-and-id listing returns List.
        /// </summary>
        [OperationContract]
        IList<ProfileDto> GetAllFilterPolicy();

        [OperationContract]
        void DeleteFilterPolicy(string id);

        /// <summary>
        /// The bulk delete returns a list of strings, whereas the single delete returns nothing.
        /// </summary>
        [OperationContract]
        List<string> DeleteFilterPolicyByIds(List<string> ids);

        [OperationContract]
        string UpdateFilterPolicy(ProfileDto filterInfo);

        [OperationContract]
        bool GetByProfileName(ProfileDto filterInfo);

        [OperationContract]
        List<NameAndIdDto> GetAllFilterNameAndId();

        [OperationContract]
        IList<FilterPolicyInfo> GetAllFilterPolicyInfo();

        [OperationContract]
        bool CheckEditFilter(string FilterId);
    }
}

// Stand-in for the Control Service's filter policies: profiles of type FilterPolicy, in use when a plan's profiles
// name them (see ControlServiceRecords).
using System;
using System.Collections.Generic;
using System.Linq;
using RalmeNo.ControlPanel.Service.FilterPolicy;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.FilterPolicy.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.JobOptions.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object;

namespace RalmeNo.ControlService.Stub
{
    public class FilterPolicyStub : IFilterPolicyInfoService
    {
        private readonly ControlServiceRecords records;

        public FilterPolicyStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public string CreateFilterPolicy(ProfileDto filterInfo)
        {
            filterInfo.Id = Guid.NewGuid().ToString();
            filterInfo.Type = ProfileType.FilterPolicy;
            records.Add(filterInfo);
            return filterInfo.Id;
        }

        public ProfileDto GetFilterPolicyById(string id)
        {
            return records.First<ProfileDto>(p => p.Type == ProfileType.FilterPolicy && p.Id == id);
        }

        public FilterPolicyInfo GetFilterPolicyInfoById(string filterPolicyId)
        {
            return GetAllFilterPolicyInfo().FirstOrDefault(i => i.Id == filterPolicyId);
        }

        public IList<ProfileDto> GetAllFilterPolicy()
        {
            return records.Find<ProfileDto>(p => p.Type == ProfileType.FilterPolicy);
        }

        public void DeleteFilterPolicy(string id)
        {
            records.Remove<ProfileDto>(p => p.Type == ProfileType.FilterPolicy && p.Id == id);
        }

        public List<string> DeleteFilterPolicyByIds(List<string> ids)
        {
            return ids.Where(id => records.Remove<ProfileDto>(p => p.Type == ProfileType.FilterPolicy && p.Id == id) > 0).ToList();
        }

        public string UpdateFilterPolicy(ProfileDto filterInfo)
        {
            filterInfo.Type = ProfileType.FilterPolicy;
            records.Replace<ProfileDto>(p => p.Type == ProfileType.FilterPolicy && p.Id == filterInfo.Id, filterInfo);
            return filterInfo.Id;
        }

        public bool GetByProfileName(ProfileDto filterInfo)
        {
            return GetAllFilterPolicy().Any(p => p.Name == filterInfo.Name && p.Id != filterInfo.Id);
        }

        public List<NameAndIdDto> GetAllFilterNameAndId()
        {
            return GetAllFilterPolicy().Select(p => new NameAndIdDto { Id = p.Id, Name = p.Name }).ToList();
        }

        public IList<FilterPolicyInfo> GetAllFilterPolicyInfo()
        {
            return GetAllFilterPolicy().Select(p => new FilterPolicyInfo { Id = p.Id, Name = p.Name }).ToList();
        }

        public bool CheckEditFilter(string filterId)
        {
            return records.All<LogManagerPlanDto>().Select(p => p.Profiles).Concat(records.All<JobPruningPlanDto>().Select(p => p.Profiles))
                .Any(profiles => profiles != null && profiles.Any(p => p.Id == filterId));
        }
    }
}

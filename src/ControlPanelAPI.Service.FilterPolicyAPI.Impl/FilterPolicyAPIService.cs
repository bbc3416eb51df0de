/*
 * Exposes filter policy operations through the IMFilterPolicyInfoService contract: create, read by
 * id, list, update, delete one or many, check whether a name exists, list names and ids, and check
 * whether a policy is in use. Every method forwards its arguments unchanged to the injected
 * FilterPolicyInfoService and returns that result as is, so this class holds no state beyond that
 * reference. The reference has to be assigned before the first call, because each method
 * dereferences it without a null check. The AspNetCompatibilityRequirements attribute allows, but
 * does not require, ASP.NET compatibility mode when hosted under WCF.
 */
using System.Collections.Generic;
using RalmeNo.ControlPanel.Service.FilterPolicy;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.FilterPolicy;
using RalmeNo.GCommon.Contract.Server.ControlPanel.FilterPolicy.Object;
using System.ServiceModel.Activation;

namespace ControlPanelAPI.Service.FilterPolicyAPI.Impl
{
    // Role: 过滤规则部分API
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public partial class FilterPolicyAPIService : IMFilterPolicyInfoService
    {
        /// <summary>
        /// 过滤规则接口对象
        /// </summary>
        public IFilterPolicyInfoService FilterPolicyInfoService { get; set; }
        
        /// <summary>
        /// 根据过滤规则详细对象，创建新过滤规则
        /// </summary>
        /// <param name="filterInfo">过滤器规则实体对象，可以从ProfileDto.Extension属性中获取详细的过滤规则。</param>
        /// <returns>返回新创建的过滤器规则ID</returns>
        public string CreateFilterPolicy(ProfileDto filterInfo)
        {
            // The returned id comes straight from the underlying service; this wrapper adds no
            // validation of filterInfo or of its Extension content.
            return this.FilterPolicyInfoService.CreateFilterPolicy(filterInfo);
        }

        /// <summary>
        /// 根据过滤规则ID，获取过滤规则实体对象
        /// </summary>
        /// <param name="id">过滤器ID</param>
        /// <returns>返回根据ID获取的过滤器对象</returns>
        public ProfileDto GetFilterPolicyById(string id)
        {
            return this.FilterPolicyInfoService.GetFilterPolicyById(id);
        }

        /// <summary>
        /// 根据过滤规则ID，获取过滤规则信息
        /// </summary>
        /// <param name="filterPolicyId">过滤规则ID</param>
        /// <returns>返回过滤规则信息</returns>
        public FilterPolicyInfo GetFilterPolicyInfoById(string filterPolicyId)
        {
            // This returns the FilterPolicyInfo form, while GetFilterPolicyById above returns the
            // ProfileDto form; both come from the same underlying service.
            return this.FilterPolicyInfoService.GetFilterPolicyInfoById(filterPolicyId);
        }

        /// <summary>
        /// 获取所有的过滤规则
        /// </summary>
        /// <returns></returns>
        public IList<ProfileDto> GetAllFilterPolicy()
        {
            // Whatever list the underlying service returns, empty or not, reaches the caller
            // unchanged.
            return this.FilterPolicyInfoService.GetAllFilterPolicy();
        }

        /// <summary>
        /// 根据过滤规则ID，删除过滤规则
        /// </summary>
        /// <param name="id"></param>
        public void DeleteFilterPolicy(string id)
        {
            this.FilterPolicyInfoService.DeleteFilterPolicy(id);
        }

        /// <summary>
        /// 根据多个过滤规则ID，批量删除过滤规则
        /// </summary>
        /// <param name="ids">过滤规则ID集合</param>
        /// <returns></returns>
        public List<string> DeleteFilterPolicyByIds(List<string> ids)
        {
            // The list of ids is passed on without a null or duplicate check, and the returned
            // list is neither filtered nor reordered here.
            return this.FilterPolicyInfoService.DeleteFilterPolicyByIds(ids);
        }

        /// <summary>
        /// 根据过滤规则对象，更新过滤规则
        /// </summary>
        /// <param name="filterInfo"></param>
        /// <returns></returns>
        public string UpdateFilterPolicy(ProfileDto filterInfo)
        {
            return this.FilterPolicyInfoService.UpdateFilterPolicy(filterInfo);
        }

        /// <summary>
        /// 判断过滤规则是否已经存在
        /// </summary>
        /// <param name="filterInfo"></param>
        /// <returns></returns>
        public bool GetByProfileName(ProfileDto filterInfo)
        {
            // Despite the Get prefix, this returns a bool rather than a profile, and the whole
            // ProfileDto is handed over, not just its name.
            return this.FilterPolicyInfoService.GetByProfileName(filterInfo);
        }

        /// <summary>
        /// 获取所有过滤规则的ID和名字
        /// </summary>
        /// <returns></returns>
        public List<NameAndIdDto> GetAllFilterNameAndId()
        {
            return this.FilterPolicyInfoService.GetAllFilterNameAndId();
        }

        /// <summary>
        /// 获取所有过滤规则的详细信息
        /// </summary>
        /// <returns></returns>
        public IList<FilterPolicyInfo> GetAllFilterPolicyInfo()
        {
            return this.FilterPolicyInfoService.GetAllFilterPolicyInfo();
        }

        /// <summary>
        /// 检查过滤方案是否在使用
        /// </summary>
        /// <param name="FilterId">FilterID</param>
        /// <returns></returns>
        public bool CheckEditFilter(string FilterId)
        {
            // FilterId is passed through untouched, so a null or empty id is handled, or not, by
            // the underlying service alone.
            return this.FilterPolicyInfoService.CheckEditFilter(FilterId);
        }
    }
}

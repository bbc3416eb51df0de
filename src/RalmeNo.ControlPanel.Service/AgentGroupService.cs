using System.Collections.Generic;
using RalmeNo.ControlPanel.API.I18N;
using RalmeNo.ControlPanel.Service.AgentGroups;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.ControlPanel.Resource.I18N;

namespace RalmeNo.ControlPanel.Service
{
    /// <summary>
    /// Every member forwards its arguments unchanged to AgentGroupStubService and returns the
    /// result as is. Nothing is validated, cached or caught here, so null ids or lists reach that
    /// service untouched.
    /// </summary>
    public class AgentGroupService : IMAgentGroupService
    {
        /// <summary>
        /// Set through the property after construction and never checked, so a call made before it
        /// is assigned throws NullReferenceException.
        /// </summary>
        public IAgentGroupStubService AgentGroupStubService { get; set; }

        /// <summary>
        /// 根据groupId获取代理组中的代理
        /// </summary>
        /// <param name="agentGroupId"></param>
        /// <returns></returns>
        public ServiceDto GetSingleAgentByAgentGroupId(string agentGroupId)
        {
            // Only one ServiceDto comes back. Which agent is picked when the group holds several
            // is decided by the stub service.
            return AgentGroupStubService.GetSingleAgentByAgentGroupId(agentGroupId);
        }

        /// <summary>
        /// 根据farmId获取默认代理组
        /// </summary>
        /// <param name="farmId"></param>
        /// <returns></returns>
        public ServiceGroupDto GetDefaultAgentGroupByFarmId(string farmId)
        {
            return AgentGroupStubService.GetDefaultAgentGroupByFarmId(farmId);
        }

        /// <summary>
        /// 判断代组是否在Web service，PowerScript, Job, Plan, MainFarm中使用
        /// </summary>
        /// <param name="ids">代组Id集合</param>
        /// <returns>是否在使用</returns>
        public bool IsAgentGroupInUse(List<string> ids)
        {
            return AgentGroupStubService.IsAgentGroupInUse(ids);
        }

        /// <summary>
        /// Get agent groups (bpos and sp) by agent Id
        /// </summary>
        /// <param name="id">agent id</param>
        /// <returns>agent groups</returns>
        public List<ServiceGroupDto> GetAgentGroupsByAgentId(string id)
        {
            return AgentGroupStubService.GetAgentGroupsByAgentId(id);
        }

        /// <summary>
        /// Check agent usage
        /// </summary>
        /// <param name="agentIds"></param>
        /// <returns></returns>
        public bool NeedToShowWarning(IEnumerable<string> agentIds)
        {
            // The sequence is passed on without being enumerated here, so a lazy query runs only
            // inside the stub service.
            return AgentGroupStubService.NeedToShowWarning(agentIds);
        }

        /// <summary>
        /// Delete agent group
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public Result DeleteAgentGroupByDto(ServiceGroupDto dto)
        {
            // Success or refusal arrives only through the returned Result, since this method adds
            // no exception of its own. Callers must check it.
            return AgentGroupStubService.DeleteAgentGroupByDto(dto);
        }

        /// <summary>
        /// 获取所有的代理组信息
        /// </summary>
        /// <returns></returns>
        public List<ServiceGroupDto> GetAllAgentGroups()
        {
            return AgentGroupStubService.GetAllAgentGroups();
        }

        /// <summary>
        /// 获取安装了sp的Agentgroup
        /// </summary>
        /// <returns></returns>
        public List<ServiceGroupDto> GetInstalledSPAgentGroups()
        {
            return AgentGroupStubService.GetInstalledSPAgentGroups();
        }

        /// <summary>
        /// 获取指定farm下的sp代理组
        /// </summary>
        /// <param name="farmId"></param>
        /// <param name="agentTypes"></param>
        /// <returns></returns>
        public List<ServiceGroupDto> GetSPAgentGroupsByFarmIdAndAgentType(string farmId, List<string> agentTypes)
        {
            return AgentGroupStubService.GetSPAgentGroupsByFarmIdAndAgentType(farmId, agentTypes);
        }

        /// <summary>
        /// 获取符合类型的代理组
        /// </summary>
        /// <param name="agentTypes"></param>
        /// <returns></returns>
        public List<ServiceGroupDto> GetSPAgentGroupsByAgentType(List<string> agentTypes)
        {
            return AgentGroupStubService.GetSPAgentGroupsByAgentType(agentTypes);
        }

        /// <summary>
        /// 获取所有互不会被占用的代理组
        /// </summary>
        /// <returns></returns>
        public List<ServiceGroupDto> GetAvailableSPAgentGroups()
        {
            return AgentGroupStubService.GetAvailableSPAgentGroups();
        }

        /// <summary>
        /// 根据id获取代理组
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ServiceGroupDto GetAgentGroupById(string id)
        {
            return AgentGroupStubService.GetAgentGroupById(id);
        }

        /// <summary>
        /// 根据name获取代理组
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ServiceGroupDto GetAgentGroupByName(string name)
        {
            return AgentGroupStubService.GetAgentGroupByName(name);
        }

        /// <summary>
        /// 根据farm获取该farm下所有type的代理组
        /// </summary>
        /// <param name="farmId"></param>
        /// <returns></returns>
        public List<ServiceGroupDto> GetAgentGroupByFarmId(string farmId)
        {
            return AgentGroupStubService.GetAgentGroupByFarmId(farmId);
        }

        /// <summary>
        /// 根据farm和type获取该farm下type的代理组
        /// </summary>
        /// <param name="farmId"></param>
        /// <returns></returns>
        public List<ServiceGroupDto> GetAgentGroupByFarmIdAndType(string farmId, int groupType)
        {
            // groupType is passed on as a raw int, and this class gives its values no meaning.
            return AgentGroupStubService.GetAgentGroupByFarmIdAndType(farmId, groupType);
        }

        /// <summary>
        /// 获取所有的Bpos代理组
        /// </summary>
        /// <returns></returns>
        public List<ServiceGroupDto> GetBPOSAgentGroups()
        {
            return AgentGroupStubService.GetBPOSAgentGroups();
        }

        /// <summary>
        /// 获取使用的代理
        /// </summary>
        /// <param name="groupId">代理组Id</param>
        /// <returns>代理</returns>
        public List<ServiceDto> GetAvailableAgentsByGroupId(string groupId)
        {
            return AgentGroupStubService.GetAvailableAgentsByGroupId(groupId);
        }

        /// <summary>
        /// 获取使用的代理
        /// </summary>
        /// <param name="groupId">代理组的Id</param>
        /// <param name="agentTypes"></param>
        /// <returns></returns>
        public List<ServiceDto> GetAvailableAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes)
        {
            return AgentGroupStubService.GetAvailableAgentsByGroupIdAndAgentType(groupId, agentTypes);
        }

        /// <summary>
        /// 获取bpos可用的代理
        /// </summary>
        /// <returns>Bpos代理</returns>
        public List<ServiceDto> GetAvailableBposAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes)
        {
            return AgentGroupStubService.GetAvailableBposAgentsByGroupIdAndAgentType(groupId, agentTypes);
        }

        /// <summary>
        /// 获取所有生效的Agent
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="agentTypes"></param>
        /// <returns></returns>
        public List<ServiceDto> GetUsableAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes)
        {
            return AgentGroupStubService.GetUsableAgentsByGroupIdAndAgentType(groupId, agentTypes);
        }

        /// <summary>
        /// 获取所有生效的Bpos Agent
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="agentTypes"></param>
        /// <returns></returns>
        public List<ServiceDto> GetUsableBposAgentsByGroupIdAndAgentType(string groupId, List<string> agentTypes)
        {
            return AgentGroupStubService.GetUsableBposAgentsByGroupIdAndAgentType(groupId, agentTypes);
        }
    }
}

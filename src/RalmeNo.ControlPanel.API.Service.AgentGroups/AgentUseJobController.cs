/*
 * Filters a list of agents by forwarding the list and the filter mode to the injected stub
 * controller, and the mode defaults to Contains when the caller omits it.
 */
using System;
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.ControlPanel.Service.AgentGroups;
using RalmeNo.ControlPanel.API.I18N;

namespace RalmeNo.ControlPanel.API.Service.AgentGroups
{
    class AgentUseJobController : IAgentUseJobController
    {
        public IAgentUseJobStubController AgentUseJobStubController { get; set; }

        public List<ServiceDto> FilterAgent(List<ServiceDto> agents, FilterMode filterMode = FilterMode.Contains)
        {
            return AgentUseJobStubController.FilterAgent(agents, filterMode);
        }
    }
}

/*
 * Takes a list of agents and a FilterMode and returns a list of agents.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlPanel.Service.AgentGroups
{
    public interface IAgentUseJobStubController
    {
        List<ServiceDto> FilterAgent(List<ServiceDto> agents, FilterMode filterMode);
    }
}

/*
 * WCF contract that filters a list of agents by a FilterMode.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel
{
    [ServiceContract]
    public interface IAgentUseJobController
    {
        /// <summary>
        /// Callers compiled against this interface get Contains filled in by the compiler when they
        /// omit filterMode.
        /// </summary>
        [OperationContract]
        List<ServiceDto> FilterAgent(List<ServiceDto> agents, FilterMode filterMode = FilterMode.Contains);
    }
}

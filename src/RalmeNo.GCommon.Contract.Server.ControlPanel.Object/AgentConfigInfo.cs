/*
 * Carries only an agent type string, passed to AgentConfig.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class AgentConfigInfo
    {
        public string AgentType { get; set; }
    }
}

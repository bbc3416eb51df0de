/*
 * Operations for AgentControl, with implicit values Enable 0 and Disable 1.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public enum AgentControlOperations
    {
        Enable,
        Disable
    }
}

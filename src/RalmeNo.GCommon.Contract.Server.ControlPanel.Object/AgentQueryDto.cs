namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class AgentQueryDto
    {
    }
}

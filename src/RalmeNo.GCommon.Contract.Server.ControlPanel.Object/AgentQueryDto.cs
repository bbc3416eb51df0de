/*
 * Query criteria for agent lookups: name, farm id and agent type.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class AgentQueryDto
    {
        public string Name { get; set; }

        public string FarmId { get; set; }

        public string AgentType { get; set; }
    }
}

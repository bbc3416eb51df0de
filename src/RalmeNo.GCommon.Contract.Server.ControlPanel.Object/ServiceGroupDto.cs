/*
 * Describes an agent group in a farm: its id, name, integer type, a default flag, and the ids of
 * the agents it lists.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class ServiceGroupDto
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string FarmId { get; set; }

        public int Type { get; set; }

        public bool IsDefault { get; set; }

        public List<string> AgentIds { get; set; }
    }
}

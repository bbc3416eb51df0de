/*
 * Identifies a farm by id and name, together with its FarmRoles role.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public class FarmDto
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public FarmRoles Role { get; set; }
    }
}

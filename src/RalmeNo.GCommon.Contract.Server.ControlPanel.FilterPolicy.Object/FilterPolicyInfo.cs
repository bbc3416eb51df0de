/*
 * A lightweight filter policy reference holding only id and name.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.FilterPolicy.Object
{
    public class FilterPolicyInfo
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}

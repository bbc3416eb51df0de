/*
 * Pairs an id with a name. Several mapping services return lists of these instead of full objects.
 */
namespace RalmeNo.GCommon.Contract.CentralAdmin.Object
{
    public class NameAndIdDto
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}

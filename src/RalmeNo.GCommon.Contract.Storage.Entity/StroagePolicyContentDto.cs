/*
 * A retention rule entry that holds only a logical device id string.
 */
namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class StroagePolicyContentDto
    {
        public string MoveLogicalDeviceId { get; set; }
    }
}

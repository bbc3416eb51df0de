/*
 * Holds a single count, the value type of GetDeviceUsedMapping's map.
 */
namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class PhysicalDeviceDataInfoDto
    {
        public int Count { get; set; }
    }
}

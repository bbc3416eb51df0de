/*
 * Refers to a physical device by id; LogicalDeviceDto keeps a list of these.
 */
namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class PhysicalDeviceOrderDto
    {
        public string PhysicalDeviceId { get; set; }
    }
}

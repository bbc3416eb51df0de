/*
 * Holds a single storage policy id string.
 */
namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class StoragePolicyDetailDto
    {
        public string StoragePolicyId { get; set; }
    }
}

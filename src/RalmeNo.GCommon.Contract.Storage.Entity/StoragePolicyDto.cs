/*
 * Data object for a storage policy: id, name, int record flag, primary logical device and
 * retention options.
 */
namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class StoragePolicyDto
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public int IsOldRecord { get; set; }

        public LogicalDeviceDto PrimaryStorage { get; set; }

        public StoragePolicyRetentionOption RetentionOption { get; set; }
    }
}

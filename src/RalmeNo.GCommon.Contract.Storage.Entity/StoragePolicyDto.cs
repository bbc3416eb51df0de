namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class StoragePolicyDto
    {
        public LogicalDeviceDto PrimaryStorage { get; set; }

        public StoragePolicyRetentionOption RetentionOption { get; set; }
    }
}

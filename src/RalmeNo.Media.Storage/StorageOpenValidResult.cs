/*
 * Outcome of opening a storage: byte sizes, free share from 0 to 100, and an error message.
 */
namespace RalmeNo.Media.Storage
{
    public class StorageOpenValidResult
    {
        public ulong TotalFreeSpace { get; set; }

        public ulong TotalSpace { get; set; }

        public double FreeSpacePercent { get; set; }

        public string Message { get; set; }
    }
}

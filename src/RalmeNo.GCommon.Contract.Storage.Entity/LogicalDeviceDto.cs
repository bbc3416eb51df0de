/*
 * Data object for a logical device: id, name, int type, int record flag and default flag. It holds
 * its physical devices both as id entries and as full dtos, and both lists are null until set.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class LogicalDeviceDto
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public int Type { get; set; }

        public List<PhysicalDeviceOrderDto> PhysicalDeviceOrderDtos { get; set; }

        public List<PhysicalDeviceDto> PhysicalDrives { get; set; }

        public int IsOldRecord { get; set; }

        public bool IsDefault { get; set; }
    }
}

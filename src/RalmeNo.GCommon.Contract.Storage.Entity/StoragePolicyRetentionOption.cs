/*
 * Retention settings: a StoragePolicyType plus separate backup and archive rule lists, each rule
 * naming a logical device id.
 */
using System.Collections.Generic;

namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public class StoragePolicyRetentionOption
    {
        public StoragePolicyType StorageType { get; set; }

        public List<StroagePolicyContentDto> BackupRetentionRules { get; set; }

        public List<StroagePolicyContentDto> ArchiveRetentionRules { get; set; }
    }
}

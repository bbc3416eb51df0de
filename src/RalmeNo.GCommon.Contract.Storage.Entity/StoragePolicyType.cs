/*
 * Policy kind; Backup, as member zero, is the default value.
 */
namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public enum StoragePolicyType
    {
        Backup,
        Archive,
        Both
    }
}

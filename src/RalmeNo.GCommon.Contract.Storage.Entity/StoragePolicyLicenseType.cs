/*
 * Platform kinds used to filter storage policies: Backup and Archive.
 */
namespace RalmeNo.GCommon.Contract.Storage.Entity
{
    public enum StoragePolicyLicenseType
    {
        Backup,
        Archive
    }
}

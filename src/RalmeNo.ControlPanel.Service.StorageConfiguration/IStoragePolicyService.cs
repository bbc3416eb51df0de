/*
 * Declares storage policy maintenance, free-space and device queries, related plans and media
 * services, and a logical device test.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Storage.Entity;

namespace RalmeNo.ControlPanel.Service.StorageConfiguration
{
    public interface IStoragePolicyService
    {
        string CreateStoragePolicy(StoragePolicyDto dto);

        string UpdateStoragePolicy(StoragePolicyDto dto);

        StoragePolicyDto GetStoragePolicyById(string id);

        void UpdateArchiveRetentionNextTime(StoragePolicyDto dto);

        /// <summary>
        /// Takes an int isOldRecord before the StoragePolicyType filter, in that order.
        /// </summary>
        List<StoragePolicyDto> GetAllStoragePolicyByRetentionType(int isOldRecord, StoragePolicyType retentionType);

        List<StoragePolicyDto> GetAllStoragePolicy();

        void DeleteStoragePolicy(string id);

        void DeleteStoragePolicys(List<string> ids);

        bool IsDuplicateStoragePolicyName(StoragePolicyDto dto);

        List<LogicalDeviceDto> GetLogicalDevices();

        List<StoragePolicyDto> GetAllStoragePolicyByIsOldRecord(int isOldRecord);

        List<StoragePolicyDetailDto> GetStoragePolicyAssoclatedPlans(StoragePolicyDto dto);

        StoragePolicyDto GetStoragePolicyFreeSpaceById(string id);

        /// <summary>
        /// The ById and ByDto forms both return a StoragePolicyDto; one takes an id, the other a
        /// whole policy.
        /// </summary>
        StoragePolicyDto GetStoragePolicyFreeSpaceByDto(StoragePolicyDto dto);

        List<LogicalDeviceDto> GetAllLogicalFreeSpaceByStorage(StoragePolicyDto dto);

        StoragePolicyDto GetLogicalDeviceName(string id);

        List<ServiceDto> GetMediaServicesByStoragePolicyId(string id);

        List<StoragePolicyDto> GetStoragePolicyByLogicalDeviceId(string logicalDeviceId);

        /// <summary>
        /// Takes the media services and the device to test, and reports back as a string.
        /// </summary>
        string TestLogicalDevice(List<ServiceDto> mediaServices, LogicalDeviceDto logical);

        /// <summary>
        /// Filters by StoragePolicyLicenseType, a different enum from the retention type above.
        /// </summary>
        List<StoragePolicyDto> GetStoragePolicyByRetentionType(StoragePolicyLicenseType platformType);
    }
}

/*
 * Declares the WCF contract for storage policies. Create and update return a string, and deletes
 * take one id or a list. Reads filter by id, record flag, retention type, license state, logical
 * device or platform type. It also reports free space for a policy or its logical devices and
 * lists associated plans and media services. It tests a logical device against given media
 * services and updates the archive retention next time.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Storage.Entity;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel
{
    [ServiceContract]
    public interface IMStoragePolicyService
    {
        [OperationContract]
        string CreateStoragePolicy(StoragePolicyDto dto);

        [OperationContract]
        string UpdateStoragePolicy(StoragePolicyDto dto);

        [OperationContract]
        StoragePolicyDto GetStoragePolicyById(string id);

        [OperationContract]
        void UpdateArchiveRetentionNextTime(StoragePolicyDto dto);

        /// <summary>
        /// retentionType is a StoragePolicyType, which has Backup, Archive and Both.
        /// GetStoragePolicyByPlatformType instead uses StoragePolicyLicenseType, which has only
        /// Backup and Archive.
        /// </summary>
        [OperationContract]
        List<StoragePolicyDto> GetAllStoragePolicyByRetentionType(int isOldRecord, StoragePolicyType retentionType);

        [OperationContract]
        List<StoragePolicyDto> GetAllStoragePolicy();

        [OperationContract]
        void DeleteStoragePolicy(string id);

        [OperationContract]
        void DeleteStoragePolicys(List<string> ids);

        [OperationContract]
        bool IsDuplicateStoragePolicyName(StoragePolicyDto dto);

        [OperationContract]
        List<LogicalDeviceDto> GetLogicalDevices();

        [OperationContract]
        List<StoragePolicyDto> GetAllStoragePolicyByIsOldRecord(int isOldRecord);

        [OperationContract]
        List<StoragePolicyDetailDto> GetStoragePolicyAssoclatedPlans(StoragePolicyDto dto);

        [OperationContract]
        StoragePolicyDto GetStoragePolicyFreeSpaceById(string id);

        [OperationContract]
        StoragePolicyDto GetStoragePolicyFreeSpaceByDto(StoragePolicyDto dto);

        [OperationContract]
        List<LogicalDeviceDto> GetAllLogicalFreeSpaceByStorage(StoragePolicyDto dto);

        [OperationContract]
        StoragePolicyDto GetLogicalDeviceName(string id);

        [OperationContract]
        List<ServiceDto> GetMediaServicesByStoragePolicyId(string id);

        [OperationContract]
        List<StoragePolicyDto> GetStoragePolicyByLogicalDeviceId(string logicalDeviceId);

        /// <summary>
        /// The media services come as a list, so one call tests the device against several
        /// services.
        /// </summary>
        [OperationContract]
        string TestLogicalDevice(List<ServiceDto> mediaServices, LogicalDeviceDto logical);

        [OperationContract]
        List<StoragePolicyDto> GetStoragePolicyByStateAndLicense(int state);

        [OperationContract]
        List<StoragePolicyDto> GetAllStoragePolicyByRetentionTypeAndLicense(int state, StoragePolicyType retentionType);

        [OperationContract]
        List<StoragePolicyDto> GetStoragePolicyByPlatformType(StoragePolicyLicenseType platformType);
    }
}

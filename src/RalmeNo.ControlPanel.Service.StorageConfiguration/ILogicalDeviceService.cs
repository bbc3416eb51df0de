/*
 * Declares logical device maintenance and lookups, including related physical devices, storage
 * policies and media services.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Storage.Entity;
using RalmeNo.GCommon.Contract.StorageOptimization.Object;

namespace RalmeNo.ControlPanel.Service.StorageConfiguration
{
    public interface ILogicalDeviceService
    {
        string CreateLogicalDevice(LogicalDeviceDto dto);

        string UpdateLogicalDevice(LogicalDeviceDto dto);

        void Delete(string id);

        void DeleteLogicalDevices(List<string> ids);

        LogicalDeviceDto GetLogicalDeviceById(string id);

        LogicalDeviceDto GetLogicalDeviceByIdForRaidDisabled(string id);

        List<LogicalDeviceDto> GetAllLogicalDevice();

        bool IsDuplicateLogicalDeviceName(LogicalDeviceDto dto);

        List<ServiceDto> GetMediaService(string type);

        List<PhysicalDeviceDto> GetPhysicalDeviceByDeviceType(int storageType);

        /// <summary>
        /// isOldRecord is an int here, not a bool.
        /// </summary>
        List<LogicalDeviceDto> GetAllLogicalDeviceByIsOldRecord(int isOldRecord);

        List<LogicalDeviceDto> GetAllLogicalDeviceByStorageType(int storageType, int isOldRecord);

        /// <summary>
        /// Takes and returns a LogicalDeviceDto rather than a number.
        /// </summary>
        LogicalDeviceDto GetPhysicalDeviceFreeSpaceAvailable(LogicalDeviceDto dto);

        List<StoragePolicyDto> GetStoragePolicyByLogicalDevice(LogicalDeviceDto dto);

        /// <summary>
        /// The keys are ints; the indexer throws KeyNotFoundException on a missing key, so unknown
        /// keys need TryGetValue.
        /// </summary>
        Dictionary<int, DeviceRelationContract> GetAllianceDictionary();

        List<LogicalDeviceDto> SetDefaultLogicalDevice(LogicalDeviceDto dto);
    }
}

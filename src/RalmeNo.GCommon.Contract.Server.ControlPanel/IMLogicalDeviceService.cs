/*
 * Declares the WCF contract for logical device management. Create and update return a string, and
 * deletes take one id or a list. Reads filter by status, record flag, storage type or license
 * state. It also answers name-duplicate and validation checks, and looks up media services,
 * physical devices, free space, storage policies and an int-keyed relation map. Each member is an
 * [OperationContract] on the one [ServiceContract], so every call is remote, and the interface
 * holds no state.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Storage.Entity;
using RalmeNo.GCommon.Contract.StorageOptimization.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel
{
    [ServiceContract]
    public interface IMLogicalDeviceService
    {
        [OperationContract]
        string CreateLogicalDevice(LogicalDeviceDto dto);

        [OperationContract]
        string UpdateLogicalDevice(LogicalDeviceDto dto);

        [OperationContract]
        List<LogicalDeviceDto> GetAllLogicalDeviceByStatus(int status);

        [OperationContract]
        void Delete(string id);

        [OperationContract]
        void DeleteLogicalDevices(List<string> ids);

        [OperationContract]
        LogicalDeviceDto GetLogicalDeviceById(string id);

        [OperationContract]
        LogicalDeviceDto GetLogicalDeviceByIdForRaidDisabled(string id);

        [OperationContract]
        List<LogicalDeviceDto> GetAllLogicalDevice();

        [OperationContract]
        bool IsDuplicateLogicalDeviceName(LogicalDeviceDto dto);

        [OperationContract]
        List<ServiceDto> GetMediaService(string type);

        [OperationContract]
        List<PhysicalDeviceDto> GetPhysicalDeviceByDeviceType(int storageType);

        [OperationContract]
        List<string> ValidateLogicalDevice(LogicalDeviceDto dto);

        [OperationContract]
        List<LogicalDeviceDto> GetAllLogicalDeviceByIsOldRecord(int isOldRecord);

        [OperationContract]
        List<LogicalDeviceDto> GetAllLogicalDeviceByStorageType(int storageType, int isOldRecord);

        /// <summary>
        /// Takes and returns a whole LogicalDeviceDto, so the free-space answer comes back as a
        /// device object rather than a bare number.
        /// </summary>
        [OperationContract]
        LogicalDeviceDto GetPhysicalDeviceFreeSpaceAvailable(LogicalDeviceDto dto);

        [OperationContract]
        List<StoragePolicyDto> GetStoragePolicyByLogicalDevice(LogicalDeviceDto dto);

        [OperationContract]
        Dictionary<int, DeviceRelationContract> GetAllianceDictionary();

        [OperationContract]
        List<LogicalDeviceDto> SetDefaultLogicalDevice(LogicalDeviceDto dto);

        [OperationContract]
        List<LogicalDeviceDto> GetLogicalDeviceByStateAndLicense(int state);
    }
}

/*
 * Declares physical device maintenance, path checks, online state changes and usage reports.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Storage.Entity;

namespace RalmeNo.ControlPanel.Service.StorageConfiguration
{
    public interface IPhysicalDeviceService
    {
        PhysicalDeviceDto GetPhysicalDeviceById(string id);

        string CreatePhysicalDeviceForOther(PhysicalDeviceDto dto);

        string CreatePhysicalDevice(PhysicalDeviceDto dto);

        string UpdatePhysicalDevice(PhysicalDeviceDto dto);

        /// <summary>
        /// Optional defaults belong to the declaration the caller compiles against: through this
        /// interface an omitted isType is false, whatever an implementing class declares.
        /// </summary>
        bool IsDuplicatePhysicalDeviceName(PhysicalDeviceDto dto, bool isType = false);

        void DeletePhysicalDevice(string id);

        void DeletePhysicalDevices(List<string> ids);

        List<PhysicalDeviceDto> GetAllPhysicalDevice();

        List<PhysicalDeviceDto> GetAllPhysicalDeviceByType(int type);

        PhysicalDeviceDto GetPhysicalDeviceWithDecryptPassword(string id);

        /// <summary>
        /// deviceMode is a plain int, and both the list form and the single-id form return an int.
        /// </summary>
        int BringOnlineOrOfflines(List<string> ids, int deviceMode);

        int BringOnlineOrOffline(string id, int deviceMode);

        int testPath(PhysicalDeviceDto dto);

        /// <summary>
        /// isCreateFolder likewise defaults to false when omitted through this interface.
        /// </summary>
        List<string> ValidatePhysicalDevicePathInfo(PhysicalDeviceDto dto, bool isCreateFolder = false);

        List<PhysicalDeviceDto> GetAllPhysicalByIsOldRecord(int isOldRecord, bool needToUpdateData = false);

        List<LogicalDeviceDto> getLogicalDeviceByPhysicalDevice(PhysicalDeviceDto dto);

        List<StoragePolicyDetailDto> GetPhysicalDeviceDocaveData(PhysicalDeviceDto dto);

        List<string> GetAllFeatures(int guiType);

        void UpdatePhysicalDeviceSpaceTask();

        /// <summary>
        /// Keyed by int, like the logical device alliance map.
        /// </summary>
        Dictionary<int, PhysicalDeviceDataInfoDto> GetDeviceUsedMapping();

        PhysicalDeviceLicenseResult GetPhysicalDeviceLicense();
    }
}

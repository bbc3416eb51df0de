/*
 * Declares the WCF contract for physical devices. It covers create, update, and delete by id or
 * list, plus reads by id, status, type, record flag or license state, and one read that returns
 * the dto with its password. It also carries path, disk-space and device checks that return
 * messages or codes, online and offline switching with an int result, a space refresh task, usage
 * counts keyed by int, and license data. Every member is a remote [OperationContract] of the one
 * contract.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Storage.Entity;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel
{
    [ServiceContract]
    public interface IMPhysicalDeviceService
    {
        [OperationContract]
        PhysicalDeviceDto GetPhysicalDeviceById(string id);

        [OperationContract]
        string CreatePhysicalDeviceForOther(PhysicalDeviceDto dto);

        [OperationContract]
        List<PhysicalDeviceDto> GetAllPhysicalDeviceByStatus(int status);

        [OperationContract]
        string CreatePhysicalDevice(PhysicalDeviceDto dto);

        [OperationContract]
        string UpdatePhysicalDevice(PhysicalDeviceDto dto);

        /// <summary>
        /// The default of false for isType is supplied by the C# compiler at the call site, and
        /// only for callers compiled against this interface.
        /// </summary>
        [OperationContract]
        bool IsDuplicatePhysicalDeviceName(PhysicalDeviceDto dto, bool isType = false);

        [OperationContract]
        void DeletePhysicalDevice(string id);

        [OperationContract]
        void DeletePhysicalDevices(List<string> ids);

        [OperationContract]
        List<PhysicalDeviceDto> GetAllPhysicalDevice();

        [OperationContract]
        List<PhysicalDeviceDto> GetAllPhysicalDeviceByType(int type);

        [OperationContract]
        PhysicalDeviceDto GetPhysicalDeviceWithDecryptPassword(string id);

        [OperationContract]
        int BringOnlineOrOfflines(List<string> ids, int deviceMode);

        [OperationContract]
        int BringOnlineOrOffline(string id, int deviceMode);

        [OperationContract]
        int testPath(PhysicalDeviceDto dto);

        [OperationContract]
        string validateDiskSpace(PhysicalDeviceDto dto);

        [OperationContract]
        List<string> validatePhysicalDevice(PhysicalDeviceDto dto);

        /// <summary>
        /// isCreateFolder likewise defaults to false at compile time for callers that omit it.
        /// </summary>
        [OperationContract]
        List<string> ValidatePhysicalDevicePathInfo(PhysicalDeviceDto dto, bool isCreateFolder = false);

        [OperationContract]
        List<string> ValidatePhysicalDeviceSpace(PhysicalDeviceDto dto);

        /// <summary>
        /// needToUpdateData defaults to false in the same compile-time way.
        /// </summary>
        [OperationContract]
        List<PhysicalDeviceDto> GetAllPhysicalByIsOldRecord(int isOldRecord, bool needToUpdateData = false);

        [OperationContract]
        List<LogicalDeviceDto> getLogicalDeviceByPhysicalDevice(PhysicalDeviceDto dto);

        [OperationContract]
        List<StoragePolicyDetailDto> GetPhysicalDeviceDocaveData(PhysicalDeviceDto dto);

        [OperationContract]
        List<string> GetAllFeatures(int guiType);

        [OperationContract]
        void UpdatePhysicalDeviceSpaceTask();

        [OperationContract]
        Dictionary<int, PhysicalDeviceDataInfoDto> GetDeviceUsedMapping();

        [OperationContract]
        List<PhysicalDeviceDto> GetPhysicalDeviceByLicenseAndState(int state);

        [OperationContract]
        PhysicalDeviceLicenseResult GetPhysicalDeviceLicense();
    }
}

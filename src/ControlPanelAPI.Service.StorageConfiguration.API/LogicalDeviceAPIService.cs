/*
 * Exposes logical device operations as a service endpoint and passes most calls straight to the
 * injected ILogicalDeviceService. ValidateLogicalDevice is the one flow with its own logic. It
 * checks the name and each referenced physical device through IPhysicalDeviceService, copies the
 * devices it found onto the DTO, and only then creates or updates the device.
 * GetLogicalDeviceByStateAndLicense reads the system settings through ISystemOptionService and
 * then narrows the device list by the licensed product type. The three service properties are set
 * from outside and must be assigned before any method that uses them runs.
 */
using RalmeNo.ControlPanel.Resource.I18N;
using RalmeNo.ControlPanel.Service.StorageConfiguration;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.AveLicense;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;
using RalmeNo.GCommon.Contract.Storage.Entity;
using RalmeNo.GCommon.Contract.StorageOptimization.Object;
using RalmeNo.GCommon.Utility.I18N;
using RalmeNo.ControlPanel.API.I18N;
using System;
using System.Collections.Generic;
using System.ServiceModel.Activation;
using System.Reflection;
using RalmeNo.GCommon.Utility.I18N.ContextValues.Configuration.Profile;
using RalmeNo.GCommon.Utility.I18N.EventIds.Configuration.Profile;

namespace ControlPanelAPI.Service.StorageConfiguration.API
{
     [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class LogicalDeviceAPIService : IMLogicalDeviceService
    {
         private static AveLogger logger = AveLogger.GetInstance(MethodBase.GetCurrentMethod().DeclaringType);

         /// <summary>
         /// Must be assigned before any forwarding method is called, because each one dereferences
         /// it directly.
         /// </summary>
         public ILogicalDeviceService LogicalDeviceService { get; set; }

         public IPhysicalDeviceService PhysicalDeviceService { get; set; }

         public ISystemOptionService SystemOptionService { get; set; }

         public string CreateLogicalDevice(LogicalDeviceDto dto)
         {
             return this.LogicalDeviceService.CreateLogicalDevice(dto);
         }

         public string UpdateLogicalDevice(LogicalDeviceDto dto)
         {
             return this.LogicalDeviceService.UpdateLogicalDevice(dto);
         }

         /// <summary>
         /// The status argument is passed through as the isOldRecord filter, so this returns the
         /// same result as GetAllLogicalDeviceByIsOldRecord for the same number.
         /// </summary>
         public List<LogicalDeviceDto> GetAllLogicalDeviceByStatus(int status)
         {
             return this.LogicalDeviceService.GetAllLogicalDeviceByIsOldRecord(status);
         }

         public void Delete(string id)
         {
             this.LogicalDeviceService.Delete(id);
         }

         public void DeleteLogicalDevices(List<string> ids)
         {
             this.LogicalDeviceService.DeleteLogicalDevices(ids);
         }

         public LogicalDeviceDto GetLogicalDeviceById(string id)
         {
             return this.LogicalDeviceService.GetLogicalDeviceById(id);
         }

         public LogicalDeviceDto GetLogicalDeviceByIdForRaidDisabled(string id)
         {
             return this.LogicalDeviceService.GetLogicalDeviceByIdForRaidDisabled(id);
         }

         public List<LogicalDeviceDto> GetAllLogicalDevice()
         {
             return this.LogicalDeviceService.GetAllLogicalDevice();
         }

         public bool IsDuplicateLogicalDeviceName(LogicalDeviceDto dto)
         {
             return this.LogicalDeviceService.IsDuplicateLogicalDeviceName(dto);
         }

         public List<ServiceDto> GetMediaService(string type)
         {
             return this.LogicalDeviceService.GetMediaService(type);
         }

         public List<PhysicalDeviceDto> GetPhysicalDeviceByDeviceType(int storageType)
         {
             return this.LogicalDeviceService.GetPhysicalDeviceByDeviceType(storageType);
         }

         /// <summary>
         /// Returns null when the device passed every check and was saved. Otherwise it returns a
         /// list of exactly two messages, the name message and then the physical device message,
         /// where an empty string means that check passed, so callers must test for null before
         /// reading it.
         /// </summary>
         public List<string> ValidateLogicalDevice(LogicalDeviceDto dto)
         {
             List<string> errorList = new List<string>();
             try
             {
                 string logicalErrorInfo = string.Empty;
                 if (dto.Name == null || dto.Name.Equals(""))
                 {
                     logicalErrorInfo = I18NEntity.Get("ControlPanel.API","The logical device name is empty.");
                 }
                 // The duplicate lookup runs only when a name is present, so an empty name yields
                 // only the empty-name message.
                 if (logicalErrorInfo.Equals(string.Empty) && IsDuplicateLogicalDeviceName(dto))
                 {
                     logicalErrorInfo = I18NEntity.Get("ControlPanel.API","The logical device name {0} already exists.", dto.Name);
                 }
                 errorList.Add(logicalErrorInfo);

                 List<PhysicalDeviceDto> physicalDevices = new List<PhysicalDeviceDto>();
                 string physicalErrorInfo = string.Empty;
                 // A null or empty order list sets this message, and a null list also skips the
                 // lookup loop below.
                 if (dto.PhysicalDeviceOrderDtos == null || dto.PhysicalDeviceOrderDtos.Count == 0)
                 {
                     physicalErrorInfo = I18NEntity.Get("ControlPanel.API","No physical device is configured for the logical device.");
                 }
                 if (dto.PhysicalDeviceOrderDtos != null)
                 {
                     foreach (PhysicalDeviceOrderDto phyOrder in dto.PhysicalDeviceOrderDtos)
                     {
                         PhysicalDeviceDto phyDto = PhysicalDeviceService.GetPhysicalDeviceById(phyOrder.PhysicalDeviceId);
                         if (phyDto == null)
                         {
                             physicalErrorInfo = I18NEntity.Get("ControlPanel.API","The physical device {0} does not exist.", phyOrder.PhysicalDeviceId);
                             // Stops at the first missing device, so only that one is reported and
                             // the devices after it are not looked up.
                             break;
                         }
                         physicalDevices.Add(phyDto);
                     }
                 }
                 // PhysicalDrives is replaced with the devices found so far even when a check
                 // failed, so the caller's DTO is already changed before any early return.
                 dto.PhysicalDrives = new List<PhysicalDeviceDto>();
                 dto.PhysicalDrives.AddRange(physicalDevices);
                 errorList.Add(physicalErrorInfo);
                 // Any non-empty message returns the whole list, empty entries included, without
                 // saving anything.
                 foreach (string error in errorList)
                 {
                     if (!error.Equals(string.Empty))
                         return errorList;
                 }

                 // A null Id means a new device and any other value updates the existing one; the
                 // id string returned by either call is dropped.
                 if (dto.Id == null)
                     this.CreateLogicalDevice(dto);
                 else
                     this.UpdateLogicalDevice(dto);
             }
             catch (Exception ex)
             {
                 // Records a failed-profile event carrying the device name before rethrowing, so
                 // the caller still receives the original exception.
                 logger.Log(EventSources.ControlPanel, (ushort)ProfileEventIds.ModifyLogicalProfileFailed, new ModifyProfileFailedEventMessage(dto.Name, ProfileType.Logical, ex));
                 logger.Error(ex.Message, ex);
                 throw;
             }
             // Null is the success signal that callers distinguish from the error list.
             return null;
         }

         public List<LogicalDeviceDto> GetAllLogicalDeviceByIsOldRecord(int isOldRecord)
         {
             return LogicalDeviceService.GetAllLogicalDeviceByIsOldRecord(isOldRecord);
         }

         public List<LogicalDeviceDto> GetAllLogicalDeviceByStorageType(int storageType,int isOldRecord)
         {
             return LogicalDeviceService.GetAllLogicalDeviceByStorageType(storageType, isOldRecord);
         }

         public LogicalDeviceDto GetPhysicalDeviceFreeSpaceAvailable(LogicalDeviceDto dto)
         {
             return LogicalDeviceService.GetPhysicalDeviceFreeSpaceAvailable(dto);
         }

         public List<StoragePolicyDto> GetStoragePolicyByLogicalDevice(LogicalDeviceDto dto)
         {
             return LogicalDeviceService.GetStoragePolicyByLogicalDevice(dto);
         }


         public Dictionary<int, DeviceRelationContract> GetAllianceDictionary()
         {
             return LogicalDeviceService.GetAllianceDictionary();
         }

         public List<LogicalDeviceDto> SetDefaultLogicalDevice(LogicalDeviceDto dto)
         {
             return LogicalDeviceService.SetDefaultLogicalDevice(dto);
         }

        /// <summary>
        /// Returns an empty list when no devices match the state. Under the two product types
        /// checked below it keeps only devices whose Type is 7, and otherwise it returns the
        /// fetched list itself rather than a copy.
        /// </summary>
        public List<LogicalDeviceDto> GetLogicalDeviceByStateAndLicense(int state)
        {
            List<LogicalDeviceDto> ldDtos = this.GetAllLogicalDeviceByIsOldRecord(state);
            List<LogicalDeviceDto> ldDtos_lic = new List<LogicalDeviceDto>();
            if (ldDtos != null && ldDtos.Count > 0)
            {
                // The result is not used; the call is made only when at least one device exists,
                // and always before LicenseWrapper.ProductType is read.
                this.SystemOptionService.GetSystemSettings();
                if (LicenseWrapper.ProductType == ProductType.DocAve || LicenseWrapper.ProductType == ProductType.StorageOptimization)
                {
                    foreach (LogicalDeviceDto one_ldDto in ldDtos)
                    {
                        if (one_ldDto.Type == 7)
                        {
                            ldDtos_lic.Add(one_ldDto);
                        }
                    }
                }
                else
                {
                    ldDtos_lic = ldDtos;
                }
            }
            return ldDtos_lic;
        }
    }
}

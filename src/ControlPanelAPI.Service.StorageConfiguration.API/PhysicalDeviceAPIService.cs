/*
 * Exposes physical device operations as a service endpoint and mostly forwards to the injected
 * IPhysicalDeviceService. Its own logic checks a device's storage before saving. It builds an XRI
 * from the DTO, opens a storage system through XFactory, runs Validate, closes the system and
 * compares the reported free space with the space the DTO requests. validatePhysicalDevice first
 * calls ValidatePhysicalDeviceSpace, which replaces password entries equal to a fixed literal with
 * the stored ones, and creates or updates the device only when no message came back. The
 * license-based query reads system settings through ISystemOptionService before checking the
 * product type.
 */
using RalmeNo.ControlPanel.Resource.I18N;
using RalmeNo.ControlPanel.Service.StorageConfiguration;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.AveLicense;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;
using RalmeNo.GCommon.Contract.Storage.Entity;
using RalmeNo.GCommon.Utility.I18N.EventIds.Configuration.Profile;
using RalmeNo.GCommon.Utility.I18N.ContextValues.Configuration.Profile;
using RalmeNo.GCommon.Utility.I18N;
using RalmeNo.Media.Storage;
using RalmeNo.ControlPanel.API.I18N;
using System;
using System.Collections.Generic;
using System.ServiceModel.Activation;
using System.Reflection;

namespace ControlPanelAPI.Service.StorageConfiguration.API
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PhysicalDeviceAPIService : IMPhysicalDeviceService
    {
        private static AveLogger logger = AveLogger.GetInstance(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Must be assigned before use, because every forwarding method and the password merge call
        /// it directly.
        /// </summary>
        public IPhysicalDeviceService PhysicalDeviceService { get; set; }

        public ISystemOptionService SystemOptionService { get; set; }

        public PhysicalDeviceDto GetPhysicalDeviceById(string id)
        {
            return this.PhysicalDeviceService.GetPhysicalDeviceById(id);
        }

        public string CreatePhysicalDeviceForOther(PhysicalDeviceDto dto)
        {
            return this.PhysicalDeviceService.CreatePhysicalDeviceForOther(dto);
        }

        public List<PhysicalDeviceDto> GetAllPhysicalDeviceByStatus(int status)
        {
            // Passes false for needToUpdateData, which matches GetAllPhysicalByIsOldRecord called
            // with its default.
            return this.PhysicalDeviceService.GetAllPhysicalByIsOldRecord(status,false);
        }

        public string CreatePhysicalDevice(PhysicalDeviceDto dto)
        {
            return this.PhysicalDeviceService.CreatePhysicalDevice(dto);
        }

        public string UpdatePhysicalDevice(PhysicalDeviceDto dto)
        {
            return this.PhysicalDeviceService.UpdatePhysicalDevice(dto);
        }

        public bool IsDuplicatePhysicalDeviceName(PhysicalDeviceDto dto, bool isType = false)
        {
            return this.PhysicalDeviceService.IsDuplicatePhysicalDeviceName(dto, isType);
        }

        public void DeletePhysicalDevice(string id)
        {
            this.PhysicalDeviceService.DeletePhysicalDevice(id);
        }

        public void DeletePhysicalDevices(List<string> ids)
        {
            this.PhysicalDeviceService.DeletePhysicalDevices(ids);
        }

        public List<PhysicalDeviceDto> GetAllPhysicalDevice()
        {
            return this.PhysicalDeviceService.GetAllPhysicalDevice();
        }

        public List<PhysicalDeviceDto> GetAllPhysicalDeviceByType(int type)
        {
            return this.PhysicalDeviceService.GetAllPhysicalDeviceByType(type);
        }

        public PhysicalDeviceDto GetPhysicalDeviceWithDecryptPassword(string id)
        {
            return this.PhysicalDeviceService.GetPhysicalDeviceWithDecryptPassword(id);
        }

        public int BringOnlineOrOfflines(List<string> ids, int deviceMode)
        {
            return this.PhysicalDeviceService.BringOnlineOrOfflines(ids, deviceMode);
        }

        public int BringOnlineOrOffline(string id, int deviceMode)
        {
            return this.PhysicalDeviceService.BringOnlineOrOffline(id, deviceMode);
        }
        
        public int testPath(PhysicalDeviceDto dto)
        {
            return this.PhysicalDeviceService.testPath(dto);
        }

        /// <summary>
        /// Returns the fixed, untranslated text "Free Space Error" when the requested space does
        /// not fit and an empty string when it does. Unlike ValidatePhysicalDeviceSpace, it does
        /// not check the name or the storage message.
        /// </summary>
        public string validateDiskSpace(PhysicalDeviceDto dto)
        {
            string xri = dto.BuildValidateXRI();
            IXSystem xsys = XFactory.InstanceSystem(xri);
            xsys.Open();
            StorageOpenValidResult storageSpace;
            try
            {
                // If Validate throws, the system is closed and the exception is rethrown; on the
                // normal path Close is called before each return below instead of in a finally
                // block.
                storageSpace = xsys.Validate();
            }
            catch
            {
                xsys.Close();
                throw;
            }

            // SpaceType 0 takes PhysicalDeviceSpace as megabytes, and any other value compares
            // UseSpace as a percentage of free space.
            if (dto.SpaceType == 0) 
            {
                // Example: 500 becomes 524,288,000 bytes, and with 600 MB free (629,145,600 bytes)
                // it passes; an exact match also fails because the test is >=.
                ulong need = (ulong)(dto.PhysicalDeviceSpace * 1024L * 1024L);
                if (need >= storageSpace.TotalFreeSpace)
                {
                    xsys.Close();
                    return "Free Space Error";
                }                
            } 
            else 
            {
                // The percentage is computed from the totals here; for example, 20 GB free of 100
                // GB gives 20, so UseSpace 25 fails and UseSpace 20 passes.
                double freePercent = (double)storageSpace.TotalFreeSpace / (double)storageSpace.TotalSpace * 100d;
                if (dto.UseSpace> freePercent) 
                {
                    xsys.Close();
                    return "Free Space Error";
                }    
            }
            xsys.Close();
            return string.Empty;
        }

        /// <summary>
        /// Returns null after saving when every check passed, or the three-entry message list
        /// without saving. Any exception is logged with a failed-profile event and rethrown.
        /// </summary>
        public List<string> validatePhysicalDevice(PhysicalDeviceDto dto)
        {
            try
            {
                List<string> errorList = ValidatePhysicalDeviceSpace(dto);
                if (errorList == null)
                {
                    // A null Id creates a device and any other value updates it; the returned id
                    // is dropped.
                    if (dto.Id == null)
                        this.CreatePhysicalDevice(dto);
                    else
                        this.UpdatePhysicalDevice(dto);
                }
                return errorList;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                logger.Log(EventSources.ControlPanel, (ushort)ProfileEventIds.ModifyProfileFailed, new ModifyProfileFailedEventMessage(dto.Name, ProfileType.Physical, ex));
                throw;
            }

        }

        public List<string> ValidatePhysicalDevicePathInfo(PhysicalDeviceDto dto,bool isCreateFolder = false)
        {
            return this.PhysicalDeviceService.ValidatePhysicalDevicePathInfo(dto, isCreateFolder);
        }

        /// <summary>
        /// Returns null when all three messages are empty. Otherwise it returns exactly three
        /// strings in order: the name error, the storage validation message, then the space error,
        /// with an empty string for each check that passed.
        /// </summary>
        public List<string> ValidatePhysicalDeviceSpace(PhysicalDeviceDto dto)
        {
            // Runs first so that the XRI built below uses the merged passwords rather than the
            // literal entries sent by the caller; it also changes the caller's DTO.
            ExcutePassword(dto);
            List<string> errorList = new List<string>();
            string errorInfo = string.Empty;
            if (dto.Name == null || dto.Name.Equals(""))
            {
                errorInfo =  I18NEntity.Get("ControlPanel.API", "The physical device name is empty.");
            }
            if (errorInfo.Equals(string.Empty) && IsDuplicatePhysicalDeviceName(dto))
            {
                errorInfo =  I18NEntity.Get("ControlPanel.API", "The physical device name {0} already exists.", dto.Name);
            }
            errorList.Add(errorInfo);
            string xri = dto.BuildValidateXRI();
            IXSystem xsys = XFactory.InstanceSystem(xri);
            xsys.Open();
            StorageOpenValidResult storageSpace;
            try
            {
                storageSpace = xsys.Validate();
            }
            finally
            {
                // Close runs in finally, so the storage system is released even when Validate
                // throws, and the exception then propagates to the caller.
                xsys.Close();
            }
            // Any non-empty message from the storage check counts as a failure in the final loop,
            // even if the space check passes.
            string resultStr = storageSpace.Message;
            errorList.Add(resultStr);
            logger.Info(ControlPanelResource.PhysicalDeviceServiceTestPath, resultStr);
            string spaceError = string.Empty;
            if (dto.SpaceType == 0)
            {
                ulong need = (ulong)(dto.PhysicalDeviceSpace * 1024L * 1024L);
                if (need >= storageSpace.TotalFreeSpace) 
                { 
                    // Free space is shown in whole megabytes through integer division; for
                    // example, 629,145,600 bytes shows as 600.
                    spaceError = I18NEntity.Get("ControlPanel.API","An error occurred while checking the available free space, current available free space is {0} MB.", storageSpace.TotalFreeSpace / 1024 / 1024); 
                }
            }
            else
            {
                // Uses the percentage reported by the storage result instead of computing it from
                // the totals, as validateDiskSpace does.
                double freePercent = storageSpace.FreeSpacePercent;
                if (dto.UseSpace > freePercent)
                { 
                   // The cast to int truncates, so 19.7 percent is shown as 19.
                   spaceError = I18NEntity.Get("ControlPanel.API","An error occurred while checking the available free space percentage, current available free space percentage is {0}.", ((int)freePercent).ToString()); 
                }    
            }
            errorList.Add(spaceError);
            logger.Info(ControlPanelResource.PhysicalDeviceServiceTestSpace,spaceError);
            foreach (string error in errorList)
            {
                if (!string.IsNullOrEmpty(error))
                    return errorList;
            }
            return null;
        }

        public List<PhysicalDeviceDto> GetAllPhysicalByIsOldRecord(int isOldRecord,bool needToUpdateData = false)
        {
            return PhysicalDeviceService.GetAllPhysicalByIsOldRecord(isOldRecord,needToUpdateData);
        }

        public List<LogicalDeviceDto> getLogicalDeviceByPhysicalDevice(PhysicalDeviceDto dto)
        {
            return PhysicalDeviceService.getLogicalDeviceByPhysicalDevice(dto);
        }

        public List<StoragePolicyDetailDto> GetPhysicalDeviceDocaveData(PhysicalDeviceDto dto)
        {
            return PhysicalDeviceService.GetPhysicalDeviceDocaveData(dto);
        }

        public List<string> GetAllFeatures(int guiType)
        {
            return PhysicalDeviceService.GetAllFeatures(guiType);
        }

        public void UpdatePhysicalDeviceSpaceTask()
        {
            PhysicalDeviceService.UpdatePhysicalDeviceSpaceTask();
        }

        public Dictionary<int, PhysicalDeviceDataInfoDto> GetDeviceUsedMapping()
        {
            return PhysicalDeviceService.GetDeviceUsedMapping();
        }

        /// <summary>
        /// Acts only for an existing device with a non-empty password list. Each entry equal to the
        /// fixed literal is replaced by the stored password at the same index, entries that differ
        /// are kept as sent, and the merged list goes to UpdatePassword.
        /// </summary>
        private void ExcutePassword(PhysicalDeviceDto dto)
        {
            if (dto.Id != null)
            {
                // The stored password list is read by index, so it is expected to have at least as
                // many entries as the incoming list.
                PhysicalDeviceDto oldDto = GetPhysicalDeviceById(dto.Id);
                if (dto.Password != null && dto.Password.Count > 0)
                {
                    List<string> passwords = new List<string>();
                    passwords.AddRange(dto.Password);
                    for (int i = 0; i < passwords.Count; i++)
                    {
                        if ("A!v@E#$p".Equals(dto.Password[i]))
                        {
                            passwords[i] = oldDto.Password[i];
                        }
                    }
                    dto.UpdatePassword(passwords);
                }
            }
        }

        /// <summary>
        /// Works like the logical device filter: an empty result when nothing is found, only Type 7
        /// devices under the two product types checked, and otherwise the fetched list itself.
        /// </summary>
        public List<PhysicalDeviceDto> GetPhysicalDeviceByLicenseAndState(int state)
        {
            List<PhysicalDeviceDto> phyDtos_base = this.GetAllPhysicalByIsOldRecord(state,false);
            List<PhysicalDeviceDto> phyDtos = new List<PhysicalDeviceDto>();
            if (phyDtos_base != null && phyDtos_base.Count > 0)
            {
                // The result is not used; the call always comes before LicenseWrapper.ProductType
                // is read.
                this.SystemOptionService.GetSystemSettings();
                if (LicenseWrapper.ProductType == ProductType.DocAve || LicenseWrapper.ProductType == ProductType.StorageOptimization)
                {

                    foreach (PhysicalDeviceDto buildphyDto in phyDtos_base)
                    {
                        if (buildphyDto.Type == 7)
                            {
                                phyDtos.Add(buildphyDto);
                            }
                        
                    }


                }
                else
                {
                    phyDtos = phyDtos_base;
                }
            }
            return phyDtos;
        }

        public PhysicalDeviceLicenseResult GetPhysicalDeviceLicense()
        {
            return this.PhysicalDeviceService.GetPhysicalDeviceLicense();
        }
    }
}

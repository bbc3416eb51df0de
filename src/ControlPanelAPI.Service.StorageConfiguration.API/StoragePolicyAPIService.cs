/*
 * Exposes storage policy operations as a service endpoint and forwards most calls to the injected
 * IStoragePolicyService. The two license-aware queries fetch policies and pass them through
 * GetStoragePolicyByLicense. That method reads system settings through ISystemOptionService and,
 * for two product types, keeps only policies whose devices all pass the Type check in
 * IsSelectUnNetappDevice. The check gathers the primary logical device and the move-target devices
 * named in the retention rules, and it looks the targets up through ILogicalDeviceService.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Activation;


using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Storage.Entity;
using RalmeNo.ControlPanel.Service.StorageConfiguration;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;
using RalmeNo.GCommon.Contract.AveLicense;

namespace ControlPanelAPI.Service.StorageConfiguration.API
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class StoragePolicyAPIService : IMStoragePolicyService
    {
        public IStoragePolicyService StoragePolicyService { get; set; }

        public ISystemOptionService SystemOptionService { get; set; }

        /// <summary>
        /// Used only to resolve move-target logical devices by id while filtering policies by
        /// license.
        /// </summary>
        public ILogicalDeviceService LogicalDeviceService { get; set; }

        public string CreateStoragePolicy(StoragePolicyDto dto)
        {
            return this.StoragePolicyService.CreateStoragePolicy(dto);
        }

        public string UpdateStoragePolicy(StoragePolicyDto dto)
        {
            return this.StoragePolicyService.UpdateStoragePolicy(dto);
        }

        public StoragePolicyDto GetStoragePolicyById(string id)
        {
            return this.StoragePolicyService.GetStoragePolicyById(id);
        }

        public void UpdateArchiveRetentionNextTime(StoragePolicyDto dto)
        {
            this.StoragePolicyService.UpdateArchiveRetentionNextTime(dto);
        }

        public List<StoragePolicyDto> GetAllStoragePolicyByRetentionType(int isOldRecord,StoragePolicyType retentionType)
        {
            return this.StoragePolicyService.GetAllStoragePolicyByRetentionType(isOldRecord,retentionType);
        }

        public List<StoragePolicyDto> GetAllStoragePolicy()
        {
            return this.StoragePolicyService.GetAllStoragePolicy();
        }

        public void DeleteStoragePolicy(string id)
        {
            this.StoragePolicyService.DeleteStoragePolicy(id);
        }

        public void DeleteStoragePolicys(List<string> ids)
        {
            this.StoragePolicyService.DeleteStoragePolicys(ids);
        }

        public bool IsDuplicateStoragePolicyName(StoragePolicyDto dto)
        {
            return this.StoragePolicyService.IsDuplicateStoragePolicyName(dto);
        }

        public List<LogicalDeviceDto> GetLogicalDevices()
        {
            return this.StoragePolicyService.GetLogicalDevices();
        }

        public List<StoragePolicyDto> GetAllStoragePolicyByIsOldRecord(int isOldRecord)
        {
            return this.StoragePolicyService.GetAllStoragePolicyByIsOldRecord(isOldRecord);
        }

        public List<StoragePolicyDetailDto> GetStoragePolicyAssoclatedPlans(StoragePolicyDto dto)
        {
            return this.StoragePolicyService.GetStoragePolicyAssoclatedPlans(dto);
        }

        public StoragePolicyDto GetStoragePolicyFreeSpaceById(String id)
        {
            return this.StoragePolicyService.GetStoragePolicyFreeSpaceById(id);
        }


        public StoragePolicyDto GetStoragePolicyFreeSpaceByDto(StoragePolicyDto dto)
        {
            return this.StoragePolicyService.GetStoragePolicyFreeSpaceByDto(dto);
        }

        public List<LogicalDeviceDto> GetAllLogicalFreeSpaceByStorage(StoragePolicyDto dto)
        {
            return this.StoragePolicyService.GetAllLogicalFreeSpaceByStorage(dto);
        }

        public StoragePolicyDto GetLogicalDeviceName(String id)
        {
            return this.StoragePolicyService.GetLogicalDeviceName(id);
        }

        public List<ServiceDto> GetMediaServicesByStoragePolicyId(string id)
        {
            return this.StoragePolicyService.GetMediaServicesByStoragePolicyId(id);
        }

        public List<StoragePolicyDto> GetStoragePolicyByLogicalDeviceId(string logicalDeviceId)
        {
            return this.StoragePolicyService.GetStoragePolicyByLogicalDeviceId(logicalDeviceId);
        }

        public string TestLogicalDevice(List<ServiceDto> mediaServices, LogicalDeviceDto logical)
        {
            return this.StoragePolicyService.TestLogicalDevice(mediaServices, logical);
        }

        /// <summary>
        /// Fetches the policies by state, then applies the license filter.
        /// </summary>
        public List<StoragePolicyDto> GetStoragePolicyByStateAndLicense(int state)
        {
            List<StoragePolicyDto> spDtos = this.GetAllStoragePolicyByIsOldRecord(state);
            return GetStoragePolicyByLicense(spDtos);
         }

        /// <summary>
        /// Fetches the policies by state and retention type, then applies the same license filter.
        /// </summary>
        public List<StoragePolicyDto> GetAllStoragePolicyByRetentionTypeAndLicense(int state, StoragePolicyType retentionType)
         { 
             List<StoragePolicyDto> spDtos = this.GetAllStoragePolicyByRetentionType(state, retentionType);
             return GetStoragePolicyByLicense(spDtos);
         }

        /// <summary>
        /// Returns an empty list for null or empty input, the filtered policies for the two product
        /// types checked, and otherwise the input list itself rather than a copy.
        /// </summary>
        private List<StoragePolicyDto> GetStoragePolicyByLicense(List<StoragePolicyDto> storagePolicys)
         {
             List<StoragePolicyDto> spDtos_lic = new List<StoragePolicyDto>();
             // Unlike the device filters, this reads settings even when there are no policies; the
             // result is not used.
             this.SystemOptionService.GetSystemSettings();

             if (storagePolicys != null && storagePolicys.Count > 0)
             {

                 if (LicenseWrapper.ProductType == ProductType.DocAve || LicenseWrapper.ProductType == ProductType.StorageOptimization)
                 {

                     foreach (StoragePolicyDto one_spDto in storagePolicys)
                     {
                         if (IsSelectUnNetappDevice(one_spDto))
                         {
                             spDtos_lic.Add(one_spDto);
                         }
                     }
                 }
                 else
                 {
                     spDtos_lic = storagePolicys;
                 }
             }
             return spDtos_lic;
         }

        /// <summary>
        /// True only when every gathered logical device has Type 7, so a policy without move
        /// targets is judged on its primary device alone.
        /// </summary>
        private bool IsSelectUnNetappDevice(StoragePolicyDto storagePolicy)
        {
            bool isSelected = true;
            List<LogicalDeviceDto> logicDevices = new List<LogicalDeviceDto>();
            logicDevices.Add(storagePolicy.PrimaryStorage);
            // Backup rules are gathered for Backup or Both and archive rules for Archive or Both,
            // so Both contributes targets from both lists.
            if (storagePolicy.RetentionOption.StorageType == StoragePolicyType.Backup || storagePolicy.RetentionOption.StorageType == StoragePolicyType.Both)
            {
                this.SetLogicalDeviceObj(logicDevices, storagePolicy.RetentionOption.BackupRetentionRules);
            }
            if (storagePolicy.RetentionOption.StorageType == StoragePolicyType.Archive || storagePolicy.RetentionOption.StorageType == StoragePolicyType.Both)
            {
                this.SetLogicalDeviceObj(logicDevices, storagePolicy.RetentionOption.ArchiveRetentionRules);
            }
            // Stops at the first device with another Type; for example, a primary of Type 7 with
            // one archive target of another Type gives false.
            foreach (LogicalDeviceDto one_ldDto in logicDevices)
            {
                if (one_ldDto.Type != 7)
                {
                    isSelected = false;
                    break;
                }
            }
            return isSelected;
        }

        /// <summary>
        /// Appends to ldDtos in place, and null or empty rule lists add nothing.
        /// </summary>
        private void SetLogicalDeviceObj<T>(List<LogicalDeviceDto> ldDtos, List<T> contentDtos) where T : StroagePolicyContentDto
        {
            if (contentDtos != null && contentDtos.Count != 0)
            {

                foreach (T contentDto in contentDtos)
                {
                    // Rules with a null or empty target id are skipped and ids that resolve to no
                    // device are dropped, so neither can make a policy fail the Type check.
                    if (contentDto.MoveLogicalDeviceId != null && !contentDto.MoveLogicalDeviceId.Equals(""))
                    {
                        LogicalDeviceDto ldDto = LogicalDeviceService.GetLogicalDeviceById(contentDto.MoveLogicalDeviceId);
                        if (ldDto != null)
                        {
                            ldDtos.Add(ldDto);
                        }
                    }


                }
            }
        }
        /// <summary>
        /// Forwards the platform type to the underlying service's retention-type lookup unchanged.
        /// </summary>
        public List<StoragePolicyDto> GetStoragePolicyByPlatformType(StoragePolicyLicenseType platformType)
        {
             return this.StoragePolicyService.GetStoragePolicyByRetentionType(platformType);
        }
    }
}

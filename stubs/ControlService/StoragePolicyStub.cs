// Stand-in for the Control Service's storage policies (see ControlServiceRecords).
using System;
using System.Collections.Generic;
using System.Linq;
using RalmeNo.ControlPanel.Service.StorageConfiguration;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Storage.Entity;

namespace RalmeNo.ControlService.Stub
{
    public class StoragePolicyStub : IStoragePolicyService
    {
        private readonly ControlServiceRecords records;

        public StoragePolicyStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public string CreateStoragePolicy(StoragePolicyDto dto)
        {
            dto.Id = dto.Id ?? Guid.NewGuid().ToString();
            records.Add(dto);
            return dto.Id;
        }

        public string UpdateStoragePolicy(StoragePolicyDto dto)
        {
            records.Replace<StoragePolicyDto>(p => p.Id == dto.Id, dto);
            return dto.Id;
        }

        public StoragePolicyDto GetStoragePolicyById(string id)
        {
            return records.First<StoragePolicyDto>(p => p.Id == id);
        }

        public void UpdateArchiveRetentionNextTime(StoragePolicyDto dto)
        {
            UpdateStoragePolicy(dto);
        }

        public List<StoragePolicyDto> GetAllStoragePolicyByRetentionType(int isOldRecord, StoragePolicyType retentionType)
        {
            return records.Find<StoragePolicyDto>(p => p.IsOldRecord == isOldRecord && p.RetentionOption != null && p.RetentionOption.StorageType == retentionType);
        }

        public List<StoragePolicyDto> GetAllStoragePolicy()
        {
            return records.All<StoragePolicyDto>();
        }

        public void DeleteStoragePolicy(string id)
        {
            records.Remove<StoragePolicyDto>(p => p.Id == id);
        }

        public void DeleteStoragePolicys(List<string> ids)
        {
            records.Remove<StoragePolicyDto>(p => ids.Contains(p.Id));
        }

        public bool IsDuplicateStoragePolicyName(StoragePolicyDto dto)
        {
            return records.Find<StoragePolicyDto>(p => p.Id != dto.Id && string.Equals(p.Name, dto.Name, StringComparison.OrdinalIgnoreCase)).Count > 0;
        }

        public List<LogicalDeviceDto> GetLogicalDevices()
        {
            return records.All<LogicalDeviceDto>();
        }

        public List<StoragePolicyDto> GetAllStoragePolicyByIsOldRecord(int isOldRecord)
        {
            return records.Find<StoragePolicyDto>(p => p.IsOldRecord == isOldRecord);
        }

        public List<StoragePolicyDetailDto> GetStoragePolicyAssoclatedPlans(StoragePolicyDto dto)
        {
            return records.Find<StoragePolicyDetailDto>(d => d.StoragePolicyId == dto.Id);
        }

        public StoragePolicyDto GetStoragePolicyFreeSpaceById(string id)
        {
            StoragePolicyDto policy = GetStoragePolicyById(id);
            return policy == null ? null : GetStoragePolicyFreeSpaceByDto(policy);
        }

        public StoragePolicyDto GetStoragePolicyFreeSpaceByDto(StoragePolicyDto dto)
        {
            StoragePolicyDto copy = ControlServiceRecords.Copy(dto);
            if (copy.PrimaryStorage != null)
            {
                copy.PrimaryStorage = new LogicalDeviceStub(records).GetPhysicalDeviceFreeSpaceAvailable(records.First<LogicalDeviceDto>(l => l.Id == copy.PrimaryStorage.Id) ?? copy.PrimaryStorage);
            }
            return copy;
        }

        public List<LogicalDeviceDto> GetAllLogicalFreeSpaceByStorage(StoragePolicyDto dto)
        {
            var stub = new LogicalDeviceStub(records);
            return records.Find<LogicalDeviceDto>(l => LogicalDeviceStub.PoliciesOf(records, l.Id).Any(p => p.Id == dto.Id)).Select(stub.GetPhysicalDeviceFreeSpaceAvailable).ToList();
        }

        public StoragePolicyDto GetLogicalDeviceName(string id)
        {
            StoragePolicyDto policy = ControlServiceRecords.Copy(GetStoragePolicyById(id));
            if (policy != null && policy.PrimaryStorage != null)
            {
                policy.PrimaryStorage = ControlServiceRecords.Copy(records.First<LogicalDeviceDto>(l => l.Id == policy.PrimaryStorage.Id)) ?? policy.PrimaryStorage;
            }
            return policy;
        }

        public List<ServiceDto> GetMediaServicesByStoragePolicyId(string id)
        {
            return GetStoragePolicyById(id) == null ? new List<ServiceDto>() : records.Find<ServiceDto>(s => s.Type == ServiceType.MediaService);
        }

        public List<StoragePolicyDto> GetStoragePolicyByLogicalDeviceId(string logicalDeviceId)
        {
            return LogicalDeviceStub.PoliciesOf(records, logicalDeviceId);
        }

        public string TestLogicalDevice(List<ServiceDto> mediaServices, LogicalDeviceDto logical)
        {
            List<PhysicalDeviceDto> devices = (logical.PhysicalDeviceOrderDtos ?? new List<PhysicalDeviceOrderDto>()).Select(o => records.First<PhysicalDeviceDto>(d => d.Id == o.PhysicalDeviceId)).ToList();
            return string.Join(" ", devices.Select(d => d == null ? "A physical device of the logical device does not exist." : PhysicalDeviceStub.Test(d)).Where(m => m.Length > 0));
        }

        public List<StoragePolicyDto> GetStoragePolicyByRetentionType(StoragePolicyLicenseType platformType)
        {
            return records.Find<StoragePolicyDto>(p => p.RetentionOption != null
                && (p.RetentionOption.StorageType == StoragePolicyType.Both || p.RetentionOption.StorageType.ToString() == platformType.ToString()));
        }
    }
}

// Stand-in for the Control Service's logical devices (see ControlServiceRecords).
using System;
using System.Collections.Generic;
using System.Linq;
using RalmeNo.ControlPanel.Service.StorageConfiguration;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Storage.Entity;
using RalmeNo.GCommon.Contract.StorageOptimization.Object;

namespace RalmeNo.ControlService.Stub
{
    public class LogicalDeviceStub : ILogicalDeviceService
    {
        private readonly ControlServiceRecords records;

        public LogicalDeviceStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public string CreateLogicalDevice(LogicalDeviceDto dto)
        {
            dto.Id = dto.Id ?? Guid.NewGuid().ToString();
            records.Add(dto);
            return dto.Id;
        }

        public string UpdateLogicalDevice(LogicalDeviceDto dto)
        {
            records.Replace<LogicalDeviceDto>(l => l.Id == dto.Id, dto);
            return dto.Id;
        }

        public void Delete(string id)
        {
            records.Remove<LogicalDeviceDto>(l => l.Id == id);
        }

        public void DeleteLogicalDevices(List<string> ids)
        {
            records.Remove<LogicalDeviceDto>(l => ids.Contains(l.Id));
        }

        public LogicalDeviceDto GetLogicalDeviceById(string id)
        {
            return records.First<LogicalDeviceDto>(l => l.Id == id);
        }

        public LogicalDeviceDto GetLogicalDeviceByIdForRaidDisabled(string id)
        {
            return GetLogicalDeviceById(id);
        }

        public List<LogicalDeviceDto> GetAllLogicalDevice()
        {
            return records.All<LogicalDeviceDto>();
        }

        public bool IsDuplicateLogicalDeviceName(LogicalDeviceDto dto)
        {
            return records.Find<LogicalDeviceDto>(l => l.Id != dto.Id && string.Equals(l.Name, dto.Name, StringComparison.OrdinalIgnoreCase)).Count > 0;
        }

        public List<ServiceDto> GetMediaService(string type)
        {
            return records.Find<ServiceDto>(s => s.Type == ServiceType.MediaService);
        }

        public List<PhysicalDeviceDto> GetPhysicalDeviceByDeviceType(int storageType)
        {
            return records.Find<PhysicalDeviceDto>(d => d.Type == storageType);
        }

        public List<LogicalDeviceDto> GetAllLogicalDeviceByIsOldRecord(int isOldRecord)
        {
            return records.Find<LogicalDeviceDto>(l => l.IsOldRecord == isOldRecord);
        }

        public List<LogicalDeviceDto> GetAllLogicalDeviceByStorageType(int storageType, int isOldRecord)
        {
            return records.Find<LogicalDeviceDto>(l => l.Type == storageType && l.IsOldRecord == isOldRecord);
        }

        public LogicalDeviceDto GetPhysicalDeviceFreeSpaceAvailable(LogicalDeviceDto dto)
        {
            LogicalDeviceDto copy = ControlServiceRecords.Copy(dto);
            copy.PhysicalDrives = (copy.PhysicalDeviceOrderDtos ?? new List<PhysicalDeviceOrderDto>())
                .Select(o => records.First<PhysicalDeviceDto>(d => d.Id == o.PhysicalDeviceId)).Where(d => d != null && PhysicalDeviceStub.Test(d).Length == 0).ToList();
            return copy;
        }

        public List<StoragePolicyDto> GetStoragePolicyByLogicalDevice(LogicalDeviceDto dto)
        {
            return PoliciesOf(records, dto.Id);
        }

        public Dictionary<int, DeviceRelationContract> GetAllianceDictionary()
        {
            return records.All<DeviceRelationContract>().ToDictionary(r => r.Type);
        }

        public List<LogicalDeviceDto> SetDefaultLogicalDevice(LogicalDeviceDto dto)
        {
            List<LogicalDeviceDto> devices = records.All<LogicalDeviceDto>();
            devices.ForEach(l => l.IsDefault = l.Id == dto.Id);
            return devices;
        }

        internal static List<StoragePolicyDto> PoliciesOf(ControlServiceRecords records, string logicalDeviceId)
        {
            return records.Find<StoragePolicyDto>(p => (p.PrimaryStorage != null && p.PrimaryStorage.Id == logicalDeviceId) || (p.RetentionOption != null
                && new[] { p.RetentionOption.BackupRetentionRules, p.RetentionOption.ArchiveRetentionRules }.Any(rules => rules != null && rules.Any(r => r.MoveLogicalDeviceId == logicalDeviceId))));
        }
    }
}

// Stand-in for the Control Service's physical devices (see ControlServiceRecords); folder paths are tested on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalmeNo.ControlPanel.Service.StorageConfiguration;
using RalmeNo.GCommon.Contract.Storage.Entity;
using RalmeNo.Media.Storage;

namespace RalmeNo.ControlService.Stub
{
    public class PhysicalDeviceStub : IPhysicalDeviceService
    {
        private readonly ControlServiceRecords records;

        public PhysicalDeviceStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public PhysicalDeviceDto GetPhysicalDeviceById(string id)
        {
            return records.First<PhysicalDeviceDto>(d => d.Id == id);
        }

        public string CreatePhysicalDeviceForOther(PhysicalDeviceDto dto)
        {
            return CreatePhysicalDevice(dto);
        }

        public string CreatePhysicalDevice(PhysicalDeviceDto dto)
        {
            dto.Id = dto.Id ?? Guid.NewGuid().ToString();
            records.Add(dto);
            return dto.Id;
        }

        public string UpdatePhysicalDevice(PhysicalDeviceDto dto)
        {
            records.Replace<PhysicalDeviceDto>(d => d.Id == dto.Id, dto);
            return dto.Id;
        }

        public bool IsDuplicatePhysicalDeviceName(PhysicalDeviceDto dto, bool isType = false)
        {
            return records.Find<PhysicalDeviceDto>(d => d.Id != dto.Id && string.Equals(d.Name, dto.Name, StringComparison.OrdinalIgnoreCase) && (!isType || d.Type == dto.Type)).Count > 0;
        }

        public void DeletePhysicalDevice(string id)
        {
            records.Remove<PhysicalDeviceDto>(d => d.Id == id);
        }

        public void DeletePhysicalDevices(List<string> ids)
        {
            records.Remove<PhysicalDeviceDto>(d => ids.Contains(d.Id));
        }

        public List<PhysicalDeviceDto> GetAllPhysicalDevice()
        {
            return records.All<PhysicalDeviceDto>();
        }

        public List<PhysicalDeviceDto> GetAllPhysicalDeviceByType(int type)
        {
            return records.Find<PhysicalDeviceDto>(d => d.Type == type);
        }

        public PhysicalDeviceDto GetPhysicalDeviceWithDecryptPassword(string id)
        {
            return GetPhysicalDeviceById(id);
        }

        public int BringOnlineOrOfflines(List<string> ids, int deviceMode)
        {
            List<PhysicalDeviceDto> devices = records.Find<PhysicalDeviceDto>(d => ids.Contains(d.Id));
            devices.ForEach(d => d.State = deviceMode);
            return devices.Count;
        }

        public int BringOnlineOrOffline(string id, int deviceMode)
        {
            return BringOnlineOrOfflines(new List<string> { id }, deviceMode);
        }

        public int testPath(PhysicalDeviceDto dto)
        {
            return ValidatePhysicalDevicePathInfo(dto).Count;
        }

        public List<string> ValidatePhysicalDevicePathInfo(PhysicalDeviceDto dto, bool isCreateFolder = false)
        {
            if (isCreateFolder && dto.BuildValidateXRI().StartsWith(XFactory.FolderPrefix))
            {
                Directory.CreateDirectory(dto.Path);
            }
            return new List<string> { Test(dto) }.Where(m => m.Length > 0).ToList();
        }

        public List<PhysicalDeviceDto> GetAllPhysicalByIsOldRecord(int isOldRecord, bool needToUpdateData = false)
        {
            return records.Find<PhysicalDeviceDto>(d => d.IsOldRecord == isOldRecord);
        }

        public List<LogicalDeviceDto> getLogicalDeviceByPhysicalDevice(PhysicalDeviceDto dto)
        {
            return records.Find<LogicalDeviceDto>(l => l.PhysicalDeviceOrderDtos != null && l.PhysicalDeviceOrderDtos.Any(o => o.PhysicalDeviceId == dto.Id));
        }

        public List<StoragePolicyDetailDto> GetPhysicalDeviceDocaveData(PhysicalDeviceDto dto)
        {
            List<string> policyIds = getLogicalDeviceByPhysicalDevice(dto).SelectMany(l => LogicalDeviceStub.PoliciesOf(records, l.Id)).Select(p => p.Id).ToList();
            return records.Find<StoragePolicyDetailDto>(d => policyIds.Contains(d.StoragePolicyId));
        }

        public List<string> GetAllFeatures(int guiType)
        {
            return new List<string>();
        }

        public void UpdatePhysicalDeviceSpaceTask()
        {
        }

        public Dictionary<int, PhysicalDeviceDataInfoDto> GetDeviceUsedMapping()
        {
            return records.All<PhysicalDeviceDto>().Where(d => getLogicalDeviceByPhysicalDevice(d).Count > 0).GroupBy(d => d.Type)
                .ToDictionary(g => g.Key, g => new PhysicalDeviceDataInfoDto { Count = g.Count() });
        }

        public PhysicalDeviceLicenseResult GetPhysicalDeviceLicense()
        {
            return new PhysicalDeviceLicenseResult();
        }

        internal static string Test(PhysicalDeviceDto device)
        {
            IXSystem system = XFactory.InstanceSystem(device.BuildValidateXRI());
            system.Open();
            string message = system.Validate().Message;
            system.Close();
            return message;
        }
    }
}

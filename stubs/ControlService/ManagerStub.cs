// Stand-in for the Control Service's service manager: services (control, media, web, agents) from the records.
using System;
using System.Collections.Generic;
using RalmeNo.Common.Util;
using RalmeNo.ControlPanel.Service;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlService.Stub
{
    public class ManagerStub : IManagerStubService
    {
        private readonly ControlServiceRecords records;

        public ManagerStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public static bool IsPassphrase(byte[] passphraseHash)
        {
            return passphraseHash != null && Convert.ToBase64String(passphraseHash) == AppSettings.GetIfExist("PassphraseHash");
        }

        public void Test()
        {
        }

        public ServiceDto AddOrUpdateService(ServiceDto service)
        {
            ServiceDto known = records.First<ServiceDto>(s => s.Id == service.Id || (s.Address == service.Address && s.Type == service.Type && s.Name == service.Name));
            service.Id = known != null ? known.Id : service.Id ?? Guid.NewGuid().ToString();
            UpdateService(service);
            return service;
        }

        public ServiceDto GetService(string id)
        {
            return records.First<ServiceDto>(s => s.Id == id);
        }

        public void UpdateService(ServiceDto service)
        {
            records.Replace<ServiceDto>(s => s.Id == service.Id, service);
        }

        public IList<ServiceDto> GetAllServices()
        {
            return records.All<ServiceDto>();
        }

        public IList<ServiceDto> GetServices(ServiceState state, ServiceActive active, ServiceType type)
        {
            return records.Find<ServiceDto>(s => s.State == state && s.Status == active && s.Type == type);
        }

        public IList<ServiceDto> GetServices(ServiceState state, ServiceActive active)
        {
            return records.Find<ServiceDto>(s => s.State == state && s.Status == active);
        }

        public IList<ServiceDto> GetServices(ServiceType type)
        {
            return records.Find<ServiceDto>(s => s.Type == type);
        }

        public List<ServiceDto> GetServicesByHost(string host)
        {
            return records.Find<ServiceDto>(s => string.Equals(s.Address, host, StringComparison.OrdinalIgnoreCase));
        }

        public void ChangeLicenseStatus(IEnumerable<string> ids, LicenseStatus licenseStatus)
        {
            foreach (string id in ids)
            {
                ServiceDto service = GetService(id);
                if (service != null)
                {
                    service.LicenseStatus = licenseStatus;
                }
            }
        }

        public bool ValidatePassphrase(byte[] passphraseHash)
        {
            return IsPassphrase(passphraseHash);
        }
    }
}

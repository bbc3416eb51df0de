/*
 * Declares service registry operations on ServiceDto. It covers add-or-update returning a
 * ServiceDto, lookups by id, host, state, activity and type, a license status change applied to
 * many ids, and a passphrase check given as a byte-array hash.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlPanel.Service
{
    public interface IManagerStubService
    {
        void Test();

        ServiceDto AddOrUpdateService(ServiceDto service);

        ServiceDto GetService(string id);

        void UpdateService(ServiceDto service);

        IList<ServiceDto> GetAllServices();

        IList<ServiceDto> GetServices(ServiceState state, ServiceActive active, ServiceType type);

        IList<ServiceDto> GetServices(ServiceState state, ServiceActive active);

        IList<ServiceDto> GetServices(ServiceType type);

        List<ServiceDto> GetServicesByHost(string host);

        void ChangeLicenseStatus(IEnumerable<string> ids, LicenseStatus licenseStatus);

        bool ValidatePassphrase(byte[] passphraseHash);
    }
}

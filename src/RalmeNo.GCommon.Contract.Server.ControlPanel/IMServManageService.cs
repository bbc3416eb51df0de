/*
 * Declares the WCF contract for registering and managing services. Registration returns a
 * RegisterResult, and queries filter by type, state, active flag, host or id. It also checks
 * whether a cache setting is in use and changes license status for a set of ids. It validates a
 * passphrase given as a hash byte array and returns the current control service.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel
{
    [ServiceContract]
    public interface IMServManageService
    {
        [OperationContract]
        void Test();

        [OperationContract]
        RegisterResult Register(ServiceDto service);

        [OperationContract]
        string UpdateService(ServiceDto service);

        [OperationContract]
        IList<ServiceDto> GetAllServices();

        [OperationContract]
        IList<ServiceDto> GetInstalledServices();

        [OperationContract]
        IList<ServiceDto> GetAvailableServicesByType(ServiceType type);

        [OperationContract]
        IList<ServiceDto> GetServicesByTypeAndState(ServiceState state, ServiceActive active, ServiceType type);

        [OperationContract]
        IList<ServiceDto> GetServices(ServiceState state, ServiceActive active);

        [OperationContract]
        IList<ServiceDto> GetServicesByType(ServiceType type);

        [OperationContract]
        ServiceDto GetServiceById(string id);

        [OperationContract]
        List<ServiceDto> GetServicesByHost(string host);

        [OperationContract]
        ServiceDto GetMediaServiceByHost(string host);

        [OperationContract]
        bool IsCacheSettingInUse(string serviceDtoId);

        /// <summary>
        /// ids is an IEnumerable, so any sequence of id strings can go in one call.
        /// </summary>
        [OperationContract]
        void ChangeLicenseStatus(IEnumerable<string> ids, LicenseStatus licenseStatus);

        [OperationContract]
        string ValidatePassphrase(byte[] passphraseHash);

        [OperationContract]
        ServiceDto GetCurrentControlDto();
    }
}

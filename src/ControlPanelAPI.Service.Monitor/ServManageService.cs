/*
 * Registers and manages services for a control panel, leaving storage and lookup to
 * ManagerStubService and adding side work around it. Register checks that the caller's host can be
 * reached and stamps status, time zone and a serialized default cache setting onto the DTO before
 * storing it. It then passes the stored record, on a separate thread, to every configured
 * IServiceAspect and writes a persistent startup log entry for control and media services.
 * UpdateService reconfigures a running service through a proxy and, on success, marks the stored
 * record not available and notifies the aspects the same way. The remaining query methods forward
 * to the stub, some of them filtering the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Diagnostics;
using System.Threading;
using RalmeNo.ControlPanel.Resource.I18N;
using RalmeNo.ControlPanel.Service;
using RalmeNo.Common;
using RalmeNo.Common.Crypto;
using RalmeNo.Common.Util;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract;
using RalmeNo.GCommon.Contract.Server.Common.LogCollector;
using RalmeNo.GCommon.Contract.Server.Service;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Service;

using RalmeNo.GCommon.Utility;
using RalmeNo.GCommon.Utility.Cryptography;
using RalmeNo.GCommon.Utility.I18N.EventIds.Service;
using CryptographyManagement = RalmeNo.GCommon.Utility.Cryptography.CryptographyManagement;
using EventServiceType = RalmeNo.GCommon.Utility.I18N.ContextValues.Service.ServiceType;

namespace ControlPanelAPI.Service.Monitor
{
    public class ServManageService : IMServManageService
    {
        /// <summary>
        /// Most methods use this without a null check, so it must be assigned before they run.
        /// </summary>
        public IManagerStubService ManagerStubService { get; set; }

        public IDataEncryptionProfileManager ProfileManager { get; set; }

        /// <summary>
        /// May be null or empty; Aspect then notifies nobody.
        /// </summary>
        public List<IServiceAspect> ServiceAspects { get; set; }

        /// <summary>
        /// May be null or empty; IsCacheSettingInUse then reports false.
        /// </summary>
        public List<ICacheSettingValidateAspect> ValidateAspects { get; set; }
        public void Test()
        {
            ManagerStubService.Test();
        }


        /// <summary>
        /// Shared by all Register calls and incremented atomically. It only numbers the start and
        /// end log lines, so parallel registrations can be told apart alongside the thread id.
        /// </summary>
        private int count = 0;

        private AveLogger Logger = AveLogger.GetInstance(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public RegisterResult Register(ServiceDto service)     
        {
            Interlocked.Increment(ref count);
            Logger.Info("Start to register--["+count+"]--["+Thread.CurrentThread.ManagedThreadId+"]--" + DateTime.Now.ToLocalTime());
            // The crypto mode, communication key and default encryption profile are filled in
            // before the host check, but the early returns below discard this object and return
            // null instead.
            RegisterResult regResult = new RegisterResult();
            regResult.CryptoMode = (int)CryptographyManagement.CryptoMode;
            regResult.CommunicationEncryptionKey = CspCommunicationWrapper.CommunicationEncryptionKey;
            regResult.EncryptionProfile = ProfileManager.GetDefaultDataEncryptionProfile();
            ServiceDto registeredService = new ServiceDto();
            try
            {
                // A null address, or a host that WebUtil cannot find, ends registration with a
                // warning and a null result, and nothing is stored.
                if (service.Address != null && WebUtil.CanFindMachine(service.Address))
                {
                    // AddServiceInfo runs before storing so the record is saved as Enable with
                    // this machine's time zone. SetDefaultCacheInfo turns the incoming CacheInfo
                    // path into serialized XML, so it must run only once per DTO.
                    AddServiceInfo(service);
                    SetDefaultCacheInfo(service);
                    // The stub's returned record, not the input, supplies the ServiceID and is
                    // what the aspects receive.
                    registeredService = ManagerStubService.AddOrUpdateService(service);
                    // Blocks the calling thread for five seconds after storing and before the
                    // aspects are notified and the end is logged.
                    Thread.Sleep(5000);
                    Logger.Info("End to register--[" + count + "]--[" + Thread.CurrentThread.ManagedThreadId + "]--" + DateTime.Now.ToLocalTime());
                    try
                    {
                         // Aspects run on their own thread so a slow listener does not delay the
                         // reply; only a failure to start that thread is caught here.
                         AveThreadUtility.StartThread(Aspect, new AspectMessageDto {Service = registeredService}, "ServiceAspect", "");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message, ex);
                    }

                    // Writes a startup persistent log only for control and media services; other
                    // types write nothing.
                    AsupLogForType(service,null);
                }
                else
                {
                    Logger.Warn(string.Format(ControlPanelResource.ServManageServiceAddress, service.Address));
                    return null;
                }
            }
            catch (AveException ae)
            {
                Logger.Error(ControlPanelResource.ControlPanel_Register_service_failed__caused_by + ae.Message, ae);
                return null;
            }

            regResult.ServiceID = registeredService.Id;
            return regResult;
        }

        /// <summary>
        /// control service and media service up ASUP log
        /// </summary>
        private void AsupLogForType(ServiceDto service,Exception e)
        {
            AvePersistentLogger logger = new AvePersistentLogger(typeof(RalmeNo.Common.ASUPSender.ASUPSenderTask));
            var persLog = new PersistentLogDto();
            persLog.TaskCategory = "Others";
            //Populate all ASUP Log
            Dictionary<string, object> asupExtensions = new Dictionary<string, object>();
            // Both branches store the same fields (status Up, name, host, port, version) and
            // differ only in event source, event id and description type. The two types are
            // distinct, so at most one entry is saved per call.
            if (service.Type == ServiceType.ControlService)
            {
                persLog.EventSource = "Control Service up";
                persLog.LogLevel = AveLogLevel.Critical.ToString();
                persLog.EventID = new StartedSuccessfullyEventMessage(EventServiceType.ControlService).EventId;
                asupExtensions.Add(LogConstants.MediaServiceStatus.Status, "Up");
                asupExtensions.Add(LogConstants.PersistentLogParams.LogType,
                                   LogConstants.LogType.NetAppASUPLog);
                asupExtensions.Add(LogConstants.MediaServiceStatus.Servicename,service.Name);
                asupExtensions.Add(LogConstants.MediaServiceStatus.Host,service.Address);
                asupExtensions.Add(LogConstants.MediaServiceStatus.Port,service.Port);
                asupExtensions.Add(LogConstants.MediaServiceStatus.Version,service.Version);
                asupExtensions.Add(LogConstants.PersistentLogParams.EventDescriptionType,"ControlService");
                persLog.Extension = asupExtensions;
                logger.SaveLog(persLog);
            }
            if (service.Type == ServiceType.MediaService)
            {
                persLog.EventSource = "Media Service up";
                persLog.LogLevel = AveLogLevel.Critical.ToString();
                persLog.EventID = new StartedSuccessfullyEventMessage(EventServiceType.MediaService).EventId;
                asupExtensions.Add(LogConstants.MediaServiceStatus.Status, "Up");
                asupExtensions.Add(LogConstants.PersistentLogParams.LogType,
                                   LogConstants.LogType.NetAppASUPLog);
                asupExtensions.Add(LogConstants.MediaServiceStatus.Servicename,service.Name);
                asupExtensions.Add(LogConstants.MediaServiceStatus.Host,service.Address);
                asupExtensions.Add(LogConstants.MediaServiceStatus.Port,service.Port);
                asupExtensions.Add(LogConstants.MediaServiceStatus.Version,service.Version);
                asupExtensions.Add(LogConstants.PersistentLogParams.EventDescriptionType,
                                   "MediaServiceStatus");
                persLog.Extension = asupExtensions;
                logger.SaveLog(persLog);
            }
        }

        /// <summary>
        /// Runs on the thread started by Register or UpdateService. Each aspect is notified in list
        /// order, and an aspect that throws is logged without stopping the rest. An argument that
        /// is not an AspectMessageDto is passed on as null.
        /// </summary>
        public void Aspect(object obj)
        {
            if (ServiceAspects!=null)
            {
                foreach (IServiceAspect item in ServiceAspects)
                {
                    try
                    {                  
                        item.Notify(obj as AspectMessageDto);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message, ex);
                    }
                }
            }
        }

        private void AddServiceInfo(ServiceDto serviceInfo)
        {
            serviceInfo.Status = ServiceActive.Enable;
            // Takes the Id of the local time zone of the process handling the registration, not
            // that of the registering host.
            serviceInfo.TimeZoneId = TimeZoneInfo.Local.Id;
        }

        /// <summary>
        /// Reads CacheInfo as a directory path and replaces it with a DataContract-serialized
        /// CacheSettingDto that describes one cache-storage disk at that path, with a new GUID id.
        /// Example: CacheInfo d:\cache becomes XML whose disk path is d:\cache. A null, empty or
        /// whitespace-only CacheInfo falls back to c:\, and a null service is left untouched.
        /// </summary>
        private void SetDefaultCacheInfo(ServiceDto service)
        {
            const string defaultDirectory = @"c:\";
            if (service != null)
            {
                string directory = defaultDirectory;

                if (service.CacheInfo != null && !"".Equals(service.CacheInfo.Trim()))
                {
                    directory = service.CacheInfo;
                }

                CacheSettingDto cacheSetting = new CacheSettingDto();
                DiskInfoDto diskInfo = new DiskInfoDto {Id = Guid.NewGuid().ToString()};
                PathMap pathMap = new PathMap {Index = 1, DiskInfo = diskInfo};
                // Retention and Threshold are fixed values copied into every default setting; Host
                // and ServiceType come from the service.
                CacheSettingExtension extension = new CacheSettingExtension
                                                      {
                                                          Host = service.Address,
                                                          Path = new List<PathMap> {pathMap},
                                                          ServiceType = (int) service.Type,
                                                          Retention = new int[] {15, 0},
                                                          Threshold = new[] {0, 1024}
                                                      };
                cacheSetting.ServiceName = service.Name;
                cacheSetting.Extension = extension;
                cacheSetting.EnableThreshold = true;
                // pathMap already references diskInfo, so these later assignments still reach the
                // serialized result.
                diskInfo.Type = DeviceType.CacheStorage;
                diskInfo.Path = directory;
                diskInfo.UserName = string.Empty;
                diskInfo.Password = string.Empty;
                service.CacheInfo = SerializerHelper.SerializeByDataContractSerializer(cacheSetting);
            }
        }

        /// <summary>
        /// Returns null on success and "failed" otherwise, so callers test for null. The proxy
        /// targets the stored record, and errors from the lookup or from building the proxy are not
        /// caught here.
        /// </summary>
        public string UpdateService(ServiceDto service)
        {
            ServiceDto refServ = ManagerStubService.GetService(service.Id);
            IServiceController proxy = AgentUtil.AssembleProxyService<IServiceController>(refServ);
            try
            {
                // Only OperationSucceed counts as success; any other result or exception falls
                // through to "failed".
                ServiceControllerResult res = proxy.ReConfigureService(service);
                if (res == ServiceControllerResult.OperationSucceed)
                {
                    // The stored record, not the passed-in DTO, is marked NotAvailable and saved,
                    // and that record is what the aspects receive.
                    refServ.Status = ServiceActive.NotAvailable;
                    ManagerStubService.UpdateService(refServ);
                    try
                    {
                        AveThreadUtility.StartThread(Aspect, new AspectMessageDto {Service = refServ}, "ServiceAspect", "");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message, ex);
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message,ex);
            }
            finally
            {
                // Runs on the success return as well, so the proxy is closed whether the call
                // succeeded, failed or threw.
                RalmeNo.Common.Wcf.WcfUtility.CloseQuietly(proxy);
            }
            return "failed";
        }
        public IList<ServiceDto> GetAllServices()
        {

                // The as-cast relies on the stub returning a List<ServiceDto>. FindAll then drops
                // web service and agent entries and keeps every other type.
                var list = ManagerStubService.GetAllServices() as List<ServiceDto>;
                var returnlist = list.FindAll(a => a.Type != ServiceType.WebService && a.Type != ServiceType.Agent);
            return returnlist;
        }

        public IList<ServiceDto> GetInstalledServices()
        {
            // Same list as GetAllServices; no installed-state filter is applied.
            return GetAllServices();
        }

		public IList<ServiceDto> GetAvailableServicesByType(ServiceType type)
         {
             // Limits the result to installed, enabled services of the given type.
             return ManagerStubService.GetServices(ServiceState.Installed,ServiceActive.Enable, type);
         }

        public IList<ServiceDto> GetServicesByTypeAndState(ServiceState state,ServiceActive active,ServiceType type)
         {
             return ManagerStubService.GetServices(state, active, type);
         }
        public IList<ServiceDto> GetServices(ServiceState state,ServiceActive active)
        {
            return ManagerStubService.GetServices(state, active);
        }
        public IList<ServiceDto> GetServicesByType(ServiceType type)
        {
            return ManagerStubService.GetServices(type);
        }
        public ServiceDto GetServiceById(string id)
        {
            return ManagerStubService.GetService(id);
        }

        /// <summary>
        /// get all service by host,the list include service which belong to control machine
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public List<ServiceDto> GetServicesByHost(string host)
        {
            return ManagerStubService.GetServicesByHost(host);
        }

        public ServiceDto GetMediaServiceByHost(string host)
        {
            List<ServiceDto> serviceDtos = GetServicesByHost(host);
            // Returns the first media service on the host, or null when there is none.
            return serviceDtos.FirstOrDefault(a => a.Type.Equals(ServiceType.MediaService));
        }


		/// <summary>
		/// ask the validate aspects whether the cache setting is in use
		/// </summary>
		/// <returns>true:if cache setting is in use.false:unused.</returns>
		public bool IsCacheSettingInUse(string serviceDtoId)
		{
			List<bool> validates = new List<bool>();
            if(ValidateAspects!= null && ValidateAspects.Count > 0 )
            {
				// AddRange forces the Select to run in full, so every aspect is asked even after
				// one answers true.
				validates.AddRange(ValidateAspects.Select(cacheSettingValidateAspect => cacheSettingValidateAspect.ValidateUsedCacheSetting(serviceDtoId)));
				// Find returns the first true, or default false when nothing matches, so it acts
				// as an any-true test.
				if (validates.Find(a => a.Equals(true)))
				{
					return true;
                }
            }
		    return false;
		}

		public void ChangeLicenseStatus(IEnumerable<string> ids, LicenseStatus licenseStatus)
		{
            ManagerStubService.ChangeLicenseStatus(ids, licenseStatus);
		}

	    public string ValidatePassphrase(byte[] passphraseHash)
	    {
            // Only a hash that the stub accepts yields the communication encryption key, wrapped
            // as a Base64 string; otherwise the failure is logged and null is returned.
            if (ManagerStubService.ValidatePassphrase(passphraseHash))
            {
                var data = CspCommunicationWrapper.CommunicationEncryptionKey;
                return CspCrossPlatformExchangeWrapper.WrapKeyToBase64String(data);
            }
            Logger.Error(ControlPanelResource.AgentServicePassphraseError);
            return null;
	       
	    }

        /// <summary>
        /// Static logger used by GetCurrentControlDto and GetServiceAddress, separate from the
        /// per-instance Logger.
        /// </summary>
        public static AveLogger mLog = AveLogger.GetInstance(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public ServiceDto GetCurrentControlDto()
        {
            // When ControlServiceAddress is unset or cannot be read, null is passed on as the
            // host.
            String hostInfo = GetServiceAddress();
            List<ServiceDto> serviceList = GetServicesByHost(hostInfo);
            if (serviceList.Count <= 0)
                return null;
            // Returns the first control service registered on that host and logs its version; a
            // host with none gives null.
            foreach (var item in serviceList)
            {
                if (item.Type == ServiceType.ControlService)
                {
                    mLog.Info("DocAve version is {0}", item.Version);
                    return item;
                }
            }

            return null;
        }


        private String GetServiceAddress()
        {
            try
            {
                // Reads the ControlServiceAddress application setting. A missing or empty value is
                // logged at debug level and any exception is logged as an error; both end in null.
                string controlServiceAddress = AppSettings.GetIfExist("ControlServiceAddress");
                if (!String.IsNullOrEmpty(controlServiceAddress))
                {
                    return controlServiceAddress;
                }
                else
                {
                    mLog.Debug(
                        "Cannot find node:[ControlServiceAddress] in Web.config, please check the value.");
                }

            }
            catch (Exception ex)
            {
                mLog.Error(ex.Message, ex);
            }
            return null;
        }
    }
}

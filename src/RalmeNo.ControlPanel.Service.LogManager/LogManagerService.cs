/*
 * Collects service logs on demand and manages log-level settings for the control panel. RunNow
 * replaces any stored plans with a fresh run-direct plan, records a main job and one sub job per
 * service, then hands the main job to JobChecker. GetLogJobIdByService wraps RunNow and polls the
 * job until it finishes or times out. Downloads go through IDownloadable: GetDownloadStream writes
 * a zip into the install temp folder from the query keys and reopens it for reading, and
 * DownloadCompleted deletes that file afterwards. Save pushes log levels to each service's agent,
 * then stores the LogManager system setting, and throws if either step fails.
 */
#region Namespaces

using RalmeNo.Common;
using RalmeNo.Common.Audit.Util;
using RalmeNo.Common.Description.Util;
using RalmeNo.Common.Util;
using RalmeNo.Common.Wcf;

using RalmeNo.ControlPanel.Service.JobChecker;
using RalmeNo.ControlPanel.Service.JobChecker.Model;

using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract;
using RalmeNo.GCommon.Contract.Common;
using RalmeNo.GCommon.Contract.Server.Audit;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Common.Download;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using RalmeNo.GCommon.Contract.Server.Service;

using Ionic.Zip;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using RalmeNo.ControlPanel.API.I18N;
using RalmeNo.ControlPanel.Resource.I18N;
using RalmeNo.ControlPanel.Service;
using RalmeNo.ControlPanel.Contract;
using AveModuleContract = RalmeNo.GCommon.Contract.AveModuleContract;
#endregion

namespace RalmeNo.ControlPanel.Service.LogManager
{
    /// <summary>
    /// Collaborators are assigned through the public properties, and the methods below call them
    /// without null checks, so they must be set before use.
    /// </summary>
    public class LogManagerService : IMLogManagerService, IDownloadable
    {
        #region Members
        private static AveLogger logger = AveLogger.GetInstance(typeof(LogManagerService));
        public IMServManageService ManagerService { get; set; }
        public IMAgentService AgentService { get; set; }
        public IMIdService IdService { get; set; }
        public SubJobManager JobChecker { get; set; }
        public INotificationStubService NotifictionStubService { get; set; } 
        public ILogManagerStubService LogManagerStubService { get; set; }
        public ILogManagerDispatcher Dispatcher { get; set; }
        #endregion

        #region Log Manager

        /// <summary>
        /// Polling limit in minutes for GetLogJobIdByService; zero or a negative value falls back
        /// to 1800 seconds, which is 30 minutes.
        /// </summary>
        public int TimeOut { get; set; }

        /// <summary>
        /// Start run job
        /// </summary>
        /// <param name="serviceId">service list</param>
        /// <returns>job Id</returns>
        [AveAudit]
        [AveDescription(typeof(AveModuleContract.ControlPanel), AveAction.StartRunJob, "Start run job", "")]
        public string RunNow(List<string> serviceId, NotificationDto notificationDto)
        {
            // The steps run in a fixed order: the plan must exist before the main job, because
            // CreateMainJob loads it to read its creator, and sub jobs take the main job's id as
            // their parent. Any failure is logged and rethrown, and nothing created before the
            // failure is removed.
            try
            {
                //Create Plan
                string planId = CreateMainPlan(notificationDto);

                //Create main job
                JobState state = JobState.Init;
                LogManagerJobDto mainJob = CreateMainJob(state, planId);

                //Create sub job
                CreateSubJob(serviceId, mainJob);

                // The main job is passed with a new, empty MulticastModel, and the id returned is
                // the one generated in CreateMainJob.
                JobChecker.Notification(mainJob, new MulticastModel());
                return mainJob.Id;
            }
            catch (Exception ex)
            {
                logger.Error(ControlPanelResource.LogManagerServiceAnErrorCreatingJob, ex);
                throw;
            }
        }

        private string CreateMainPlan(NotificationDto notificationDto)
        {
            //remove all plan
            //because when start same plan at same time, concurrency will occur;
            //remove all plan that is not using it 
            try
            {
                List<LogManagerPlanDto> plans = LogManagerStubService.GetAllPlan();
                foreach (LogManagerPlanDto p in plans)
                {
                    logger.Info(ControlPanelResource.LogManagerServiceDeletePlanId, p.Id);
                    LogManagerStubService.Delete(p);
                }
            }
            catch (Exception ex)
            {
                // A failed cleanup is logged twice, as a warning and as an error, and does not
                // stop the new plan from being created.
                logger.Warn(ControlPanelResource.LogManagerServiceDeletePlansError, ex);
                logger.Error(ex.Message, ex);
            }

            string planId = IdService.GeneratePlanId();
            // Name starts as the plan id but is replaced by the localized plan name below, after
            // the notification profile is attached.
            LogManagerPlanDto dto = new LogManagerPlanDto
                {
                    Id = planId,
                    Name = planId,
                    PlanType = (int)PlanType.RunDirect,
                    Category = PlanCategory.LogManager,
                    Notification=notificationDto
                };
            SaveNotificationInfo(dto);
            // Creator and modifier are both the logged-on user; CreateMainJob later reads CreateBy
            // back from the stored plan as the job's user name.
            string user = WebUtil.LogOnUserName;
            dto.ObjectInfo = new ObjectInfoDto
            {
                CreateBy = user,
                ModifyBy = user,
                UpdateTime = DateTime.UtcNow.Ticks
            };
            dto.Name = I18NEntity.Get("ControlPanel.API", "Instance Plan");
            // The id returned by the repository replaces the generated one, so callers get the id
            // the stored plan actually has.
            planId = LogManagerStubService.Create(dto);
            logger.Info(string.Format(ControlPanelResource.LogManagerServiceplanId, planId));
            return planId;
        }

        /// <summary>
        /// Attaches the notification profile only when both the notification and its id are set; in
        /// that case any existing Profiles list is replaced by a list holding that single profile.
        /// </summary>
        private void SaveNotificationInfo(LogManagerPlanDto dto)
        {
            if (dto.Notification == null || dto.Notification.Id == null)
            {
                return;
            }

            dto.Profiles = new List<ProfileDto>();
            ProfileDto profile = NotifictionStubService.GetNotificationByProfileId(dto.Notification.Id);
            dto.Profiles.Add(profile);
        }

        private LogManagerJobDto CreateMainJob(JobState state, string planId)
        {
            // The job type and the id generator share the log manager job type. StartTime is in
            // UTC ticks and the state is stored as an int, so readers compare it against JobState
            // values as IsFinishState does.
            LogManagerJobDto mainJob = new LogManagerJobDto
                {
                    Type = AveModuleContract.ModuleContract.DocAvePlatform.ControlPanel.LogManager.JOB_TYPE_LOG_MANAGER,
                    Id = IdService.GenerateJobId(AveModuleContract.ModuleContract.DocAvePlatform.ControlPanel.LogManager.JOB_TYPE_LOG_MANAGER),
                    StartTime = DateTime.UtcNow.Ticks,
                    PlanName = I18NEntity.Get("ControlPanel.API", "Instance Plan"),
                    State = (int)state,
                    Category = (int)PlanCategory.LogManager,
                    PlanId = planId,
                    UserName = LogManagerStubService.Load(planId).ObjectInfo.CreateBy
                };
            LogManagerStubService.Create(mainJob);
            logger.Info(string.Format(ControlPanelResource.LogManagerServicemainJob, mainJob));
            return mainJob;
        }

        private void CreateSubJob(List<string> serviceId, LogManagerJobDto mainJob)
        {
            // i numbers the sub jobs so their ids read like mainId_000, mainId_001 (format D3). An
            // empty list skips the loop, so no sub job is created.
            int i = 0;
            foreach (string service in serviceId)
            {
                // Each weight is an integer share of 100: with 3 services, 100 / 3 gives 33 each.
                SubJobDto subJob = new SubJobDto
                {
                    ParentId = mainJob.Id,
                    Id = string.Format(mainJob.Id + "_{0:D3}", i),
                    Weight = 100 / serviceId.Count,
                    State = (int)JobState.Waiting,
                    Type = AveModuleContract.ModuleContract.DocAvePlatform.ControlPanel.LogManager.JOB_TYPE_LOG_MANAGER
                };
                // The service id travels in the job context, keyed by the sub job id; the context
                // is stored before the sub job itself.
                subJob.JobContext = new JobContextDto
                {
                    JobId = subJob.Id,
                    Content = service
                };

                LogManagerStubService.Create(subJob.JobContext);
                i++;
                logger.Info(string.Format(ControlPanelResource.LogManagerServicesubJob, subJob));
                LogManagerStubService.CreateSubJob(subJob);
            }
        }

        /// <summary>
        /// Returns the zip stream with the control logs added when the id names a control service.
        /// For other services it only opens and closes a proxy to the agent and returns null.
        /// Lookup or collection errors are logged and also yield null, so one failing key does not
        /// stop the rest of a download.
        /// </summary>
        private Stream GetServiceLog(string serviceId, ZipOutputStream zipStream)
        {
            try
            {
                ServiceDto service = ManagerService.GetServiceById(serviceId);
                if (service != null)
                {
                    //control service
                    if (service.Type == ServiceType.ControlService)
                    {
                        return GetControlLogs(zipStream);
                    }
                    WcfUtility.CloseQuietly(AgentUtil.AssembleProxyService<IDataPreparation>(service));
                }
            }
            catch (Exception ex)
            {
                logger.Error(ControlPanelResource.LogManagerServiceCollectLogsError, ex);
            }
            return null;
        }

        private Stream GetControlLogs(ZipOutputStream zipStream)
        {
            // The control log folder is zipped to a fresh temp file, which is then copied into the
            // outer archive as one nested entry, so the download holds jobLogs.zip inside it. The
            // temp file is deleted after the copy; an exception before that point leaves it on
            // disk.
            string temp = GetUniqueFileName(string.Format("{0}\\temp\\", WebUtil.GetTempPath()));
            GCommon.ZipUtil.ZipFolder(WebUtil.GetTempPath() + "log", temp);
            zipStream.PutNextEntry("JobLogs\\jobLogs.zip");
            ReadFile(zipStream, temp);
            System.IO.File.Delete(temp);

            // The caller's own stream is returned, not a new one.
            return zipStream;
        }

        private void ReadFile(ZipOutputStream zipOut, string file)
        {
            // A missing file writes nothing, which leaves the entry just opened empty.
            if (System.IO.File.Exists(file))
            {
                FileStream ins = System.IO.File.OpenRead(file);

                // Copies in 5 KB (5120-byte) chunks. length is reused as the count actually read,
                // and the loop ends when Read returns 0 at end of file.
                int length = 5 * 1024;
                byte[] buffer = new byte[length];

                while ((length = ins.Read(buffer, 0, 5 * 1024)) > 0)
                {
                    zipOut.Write(buffer, 0, length);
                }
                ins.Close();
            }
        }

        /// <summary>
        /// get a file name in the folder that does not exist yet
        /// </summary>
        /// <param name="folder">folder</param>
        /// <returns></returns>
        private string GetUniqueFileName(string folder)
        {
            // Path.GetRandomFileName yields a random name, and the loop retries until no file of
            // that name exists. The file is not created here, so the name is only free at the
            // moment of the check.
            string tempFile = string.Format(@"{0}\{1}", folder, System.IO.Path.GetRandomFileName());
            while (System.IO.File.Exists(tempFile))
            {
                tempFile = string.Format(@"{0}\{1}", folder, System.IO.Path.GetRandomFileName());
            }
            return tempFile;
        }

        /// <summary>
        /// The fileName query value names the output zip. It is resolved under the install temp
        /// folder, and an empty name or one that resolves outside that folder returns null without
        /// writing anything.
        /// </summary>
        public Stream GetDownloadStream(NameValueCollection queryString)
        {
            string fileName = queryString["fileName"];
            if (string.IsNullOrEmpty(fileName))
            {
                logger.Info(ControlPanelResource.LogManagerServicefilenameisempty);
                return null;
            }

            logger.Debug(ControlPanelResource.LogManagerServicedownloadFileName, fileName);

            try
            {
                string requestedName = fileName;
                fileName = GetTempFilePath(requestedName);
                if (fileName == null)
                {
                    logger.Info(string.Format("Download file name is not valid: {0}", requestedName));
                    return null;
                }
                // The target folder is created if missing, and any existing file of that name is
                // overwritten (FileMode.Create).
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fileName));
                FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                ZipOutputStream zipStream = new ZipOutputStream(fs);
                // Every query key, including fileName itself, is handed to GetServiceLog as a
                // service id; keys that match no control service add nothing to the archive.
                foreach (string key in queryString.Keys)
                {
                    GetServiceLog(key, zipStream);
                }
                // Closing the zip stream finishes the archive before the file is reopened
                // read-only for the caller. DownloadCompleted removes the file later.
                zipStream.Close();
                return new FileStream(fileName, FileMode.Open, FileAccess.Read);
            }
            catch (Exception ex)
            {
                logger.Error(ControlPanelResource.LogManagerServicePrepareDownloadError, ex);
            }
            return null;
        }

        /// <summary>
        /// resolve a download file name inside the temp folder of the install path
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <returns>full path, or null if the name does not stay inside the temp folder</returns>
        private static string GetTempFilePath(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            try
            {
                // GetFullPath normalizes both paths, so the prefix check sees the resolved
                // location. With install path C:\app, the name logs.zip gives C:\app\temp\logs.zip
                // and passes, while ..\x.zip resolves to C:\app\x.zip and returns null. A rooted
                // name makes Path.Combine return it unchanged, so it passes only if it already
                // lies inside the temp folder. Invalid path characters throw, which is logged and
                // returns null.
                string baseFolder = System.IO.Path.GetFullPath(string.Format(@"{0}\temp\", WebUtil.GetInstallPath()));
                string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseFolder, fileName));
                if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
                return fullPath;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        public void DownloadCompleted(NameValueCollection queryString)
        {
            // Uses the same resolution as GetDownloadStream, so it deletes the file that was
            // written there. An invalid name or a missing file does nothing, and a failed delete
            // is only logged.
            string fileName = GetTempFilePath(queryString["fileName"]);
            if (fileName != null && System.IO.File.Exists(fileName))
            {
                try
                {
                    System.IO.File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    logger.Error(string.Format(ControlPanelResource.LogManagerServicedownloadFile, fileName), ex);
                }
            }
        }

        public void Save(Dictionary<string, int> loglevel, LogManagerDto dto)
        {
            // SaveLogSetting runs even when ChangeLogLevel reports a failure. The exception names
            // both results, so the caller can see which part failed.
            ServiceDtoConfigResult levelResult = ChangeLogLevel(loglevel, dto);
            SystemSettingResult settingResult = SaveLogSetting(dto);
            if (levelResult != ServiceDtoConfigResult.Success || settingResult != SystemSettingResult.Success)
            {
                throw new InvalidOperationException(string.Format("Saving the log settings failed: log level {0}, log setting {1}.", levelResult, settingResult));
            }
        }

        private ServiceDtoConfigResult ChangeLogLevel( Dictionary<string,int> loglevel, LogManagerDto logDto )
        {
            ServiceDto service = null;
            ServiceDtoConfigResult result = ServiceDtoConfigResult.Success;
            // An agent failure is remembered and the loop goes on, so the result is the last
            // failing code. A failure while saving the service record returns SaveFail at once and
            // skips the remaining services. An empty dictionary returns Success.
            foreach (var serviceLevel in loglevel)
            {
                service = ManagerService.GetServiceById(serviceLevel.Key);
                ServiceDtoConfigResult serviceResult = UpdateLogLevel(new LogConfig
                {
                    Service = service,
                    LogLevel = serviceLevel.Value,
                    MaxFileCount = logDto.TotalLog,
                    MaxFileSize =  logDto.PerSizeLog
                });

                if (serviceResult == ServiceDtoConfigResult.Success)
                {
                    try
                    {
                        // The stored service record gets the new level only after its agent
                        // accepted the change.
                        service.LogLevel = serviceLevel.Value;
                        ManagerService.UpdateService(service);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message, ex);
                        return ServiceDtoConfigResult.SaveFail;
                    }
                }
                else
                {
                    result = serviceResult;
                }
            }
            return result;
        }

        private ServiceDtoConfigResult UpdateLogLevel(LogConfig config)
        {
            ILogManagerDispatcher socket = null;
            try
            {
                // The agent is looked up by the service's id and reached through a proxy. A false
                // reply maps to SaveFail and any exception to TimeOut, and the proxy is closed in
                // every case.
                ServiceDto agent = AgentService.GetAgentById(config.Service.Id);
                socket = AgentUtil.AssembleProxyService<ILogManagerDispatcher>(agent);
                bool result = socket.ChangeFileOptions(config);
                if (result)
                {
                    return ServiceDtoConfigResult.Success;
                }
                else
                {
                    return ServiceDtoConfigResult.SaveFail;
                }
            }
            catch (System.Exception e)
            {
                logger.Error(e.Message, e);
                return ServiceDtoConfigResult.TimeOut;
            }
            finally
            {
                if (socket != null)
                {
                    WcfUtility.CloseQuietly(socket);
                }
            }
        }

        private SystemSettingResult SaveLogSetting(LogManagerDto dto)
        {
            // A null dto returns Fail without touching storage.
            if (dto == null)
            {
                return SystemSettingResult.Fail;
            }

            try
            {
                // Services that DtoChangeLogSetting cannot reach do not change the result of this
                // method.
                DtoChangeLogSetting(dto);
                List<SystemSettingDto> settings = LogManagerStubService.GetByType(SystemSettingType.LogManager);
                // Only one LogManager setting is kept. When none exists, one is created; otherwise
                // the first is overwritten and the rest are deleted, so with three stored
                // settings, settings[0] is updated and settings[1] and settings[2] are removed.
                if (settings == null || settings.Count == 0)
                {
                    SystemSettingDto setting = new SystemSettingDto();
                    setting.Content = dto;
                    setting.Type = SystemSettingType.LogManager;
                    setting.Name = "LogManager";
                    LogManagerStubService.Create(setting);
                }
                else
                {
                    settings[0].Content = dto;
                    settings[0].Name = "LogManager";
                    LogManagerStubService.Update(settings[0]);
                    if (settings.Count > 1)
                    {
                        for (int i = 1; i < settings.Count; i++)
                        {
                            LogManagerStubService.Delete(settings[i].Id);
                        }
                    }
                }
                return SystemSettingResult.Success;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return SystemSettingResult.SaveFail;
            }

        }

        private bool DtoChangeLogSetting(LogManagerDto dto)
        {
            bool result = true;
            // Opens and closes a proxy to each online, active service and returns false if any
            // proxy cannot be built. The result of GetServices is cast to List<ServiceDto>, so it
            // must be that type at runtime.
            List<ServiceDto> services = (List<ServiceDto>)ManagerService.GetServices(ServiceState.Online,
                 ServiceActive.Active);
            LogFileOptions option = null;
            foreach (ServiceDto service in services)
            {
                if (service.Type == ServiceType.ControlService)
                {
                    option = new LogFileOptions();                    
                }

                ILogManagerDispatcher socket = null;
                try
                {
                    socket = AgentUtil.AssembleProxyService<ILogManagerDispatcher>(service);
                }
                catch (System.Exception e)
                {
                    logger.Error(ControlPanelResource.LogManagerServiceConnectServiceError, e);
                    result = false;
                }
                finally
                {
                    if (socket != null)
                    {
                        WcfUtility.CloseQuietly(socket);
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// get log manager configure information
        /// </summary>
        public LogManagerDto GetSystemSettings()
        {
            // Returns the first stored setting's content, or null when none exists or when the
            // content is not a LogManagerDto.
            List<SystemSettingDto> settings = LogManagerStubService.GetByType<LogManagerDto>(SystemSettingType.LogManager);
            if (settings != null && settings.Count > 0)
            {
                logger.Info(ControlPanelResource.LogManagerServiceSettingCount+settings.Count);
                return settings[0].Content as LogManagerDto;
            }
            return null;
        }

        public string GetLogJobIdByService(List<string> services)
        {
            // Active control services are always included, and other active services only when
            // they appear in services, compared case-insensitively; a null list therefore yields
            // only control services. The HashSet keeps each id once.
            IList<ServiceDto> model = this.LogManagerStubService.GetAllServices();

            HashSet<string> serviceHash = new HashSet<string>();
            foreach (ServiceDto service in model)
            {
                if (service.Status == ServiceActive.Active)
                {
                    if (service.Type == ServiceType.ControlService)
                    {
                        serviceHash.Add(service.Id);
                    }
                    else
                    {
                        if (services != null && services.Exists(a => string.Equals(a, service.Id, StringComparison.OrdinalIgnoreCase)))
                        {
                            serviceHash.Add(service.Id);
                        }
                    }
                }
            }
            // The job starts without a notification.
            string jobId = RunNow(new List<string>(serviceHash), null);
            DateTime timeOutTime;

            if (TimeOut > 0)
            {
                timeOutTime = DateTime.UtcNow.AddMinutes(TimeOut);
            }
            else
            {
                timeOutTime = DateTime.UtcNow.AddSeconds(1800);
            }

            // Polls the job every 5 seconds until it reaches Completed or Exception or the
            // deadline passes. The job id is returned either way, so a returned id does not mean
            // the job finished.
            while (IsFinishState(this.LogManagerStubService.LoadJobById(jobId).State) == false && DateTime.UtcNow < timeOutTime)
            {
                Thread.Sleep(new TimeSpan(0, 0, 0, 5));
            }

            return jobId;
        }

        private bool IsFinishState(int state)
        {
            // Only Completed and Exception count as finished; every other state keeps
            // GetLogJobIdByService polling.
            if (state == (int)JobState.Completed || state == (int)JobState.Exception)
            {
                return true;
            }

            return false;
        }
        #endregion
    }
    /// <summary>
    /// Holds a reset event, a service and a list of log configs together; the constructor only
    /// assigns them.
    /// </summary>
    public class LogManagerParam
    {
        public LogManagerParam(ManualResetEvent _event, ServiceDto service, List<LogConfig> result)
        {
            this.Event = _event;
            this.Service = service;
            this.Result = result;
        }
        public ManualResetEvent Event { get; set; }
        public ServiceDto Service { get; set; }
        public List<LogConfig> Result { get; set; }
    }
}

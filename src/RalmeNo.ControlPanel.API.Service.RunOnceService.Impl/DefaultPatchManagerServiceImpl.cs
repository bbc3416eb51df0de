/*
 * Runs each registered one-time patch service in ascending version order and records the outcome
 * of each, so a patch that once succeeded for its version is skipped on later runs. ExecutePatch
 * reads each service's version from its PatchVersionAttribute and loads every stored
 * RunOnceDetailDto once. IsNeedRunService then decides for each patch, and after a patch runs,
 * UpdatePatchDetail creates or overwrites the record named "full type name -- version". A failing
 * patch is logged and recorded as unsuccessful, so it is tried again on the next run, while the
 * remaining patches still run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.Server.Common.RunOnce;
using RalmeNo.GCommon.Contract.Server.Common.Attribute;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using RalmeNo.ControlPanel.Contract;
namespace RalmeNo.ControlPanel.API.Service.RunOnceService.Impl
{
    public class DefaultPatchManagerServiceImpl : IPatchServiceManager
    {
        protected static AveLogger logger = AveLogger.GetInstance(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Patch services to run. A null or empty list makes ExecutePatch return at once, and the
        /// list is sorted in place.
        /// </summary>
        public List<IRunOncePatchModuleService> PatchService { get; set; }

        public ISystemOptionStubService SystemOptionStubService { get; set; }

        public void ExecutePatch()
        {
            if (PatchService == null || PatchService.Count == 0)
            {
                logger.Info("no need run patch service");
                return;
            }
            try
            {
                // Versions are compared as strings, character by character, so "6.0.1.0000" runs
                // before "6.1.0.0000".
                PatchService.Sort(Comparison);
                // An empty filter returns every stored record. They are loaded once before the
                // loop, so records written during this run are not consulted by later iterations.
                List<RunOnceDetailDto> details = GetRunOnceDetailDtoByVersion(string.Empty);
                foreach (var patch in PatchService)
                {
                    string version = GetVersion(patch);
                    if (IsNeedRunService(details, patch, version))
                    {
                        try
                        {
                            logger.Info("[{0}] service begin execute by version {1}", patch.GetType().FullName, version);
                            patch.Execute();
                            // Success is recorded only after Execute returns. The catch below
                            // records a failure instead, and neither outcome stops the loop.
                            UpdatePatchDetail(patch, version, true, null);
                        }
                        catch (Exception ex)
                        {
                            logger.Error("[{0}] service execute error by version {1}", patch.GetType().FullName, version, ex);
                            logger.Error(ex.Message, ex);
                            UpdatePatchDetail(patch, version, false, ex);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures outside a single patch's Execute, such as loading the records or
                // writing a failure record, end the whole run here and are only logged.
                logger.Error(e.Message, e);
            }
        }

        private int Comparison(IRunOncePatchModuleService x, IRunOncePatchModuleService y)
        {
            string xVer = GetVersion(x);
            string yVer = GetVersion(y);
            return string.Compare(xVer, yVer, StringComparison.Ordinal);
        }

        /// <summary>
        /// Reads every RunOnceDetailDto setting and keeps the contents of that type. A non-empty
        /// version keeps only records matching it, ignoring case. Errors are logged and rethrown.
        /// </summary>
        protected List<RunOnceDetailDto> GetRunOnceDetailDtoByVersion(string version)
        {
            var results=new List<RunOnceDetailDto>();
            try
            {
                List<SystemSettingDto> systemSettingDtos =
                    SystemOptionStubService.GetByType<RunOnceDetailDto>(SystemSettingType.RunOnceDetailDto);
                systemSettingDtos.ForEach(s =>
                                                {
                                                    if (s.Content is RunOnceDetailDto)
                                                    {
                                                        results.Add(s.Content as RunOnceDetailDto);
                                                    }
                                                });
                if (!string.IsNullOrEmpty(version))
                {
                    results.RemoveAll(r => !string.Equals(r.Version, version, StringComparison.OrdinalIgnoreCase));   //true delete
                }
            }
            catch (Exception ex)
            {

                logger.Error(ex.Message, ex);
                throw;
            }
            return results;
        }

        /// <summary>
        /// Services with no version are skipped here, so unversioned patches are never recorded and
        /// run again on every call.
        /// </summary>
        protected void UpdatePatchDetail(IRunOncePatchModuleService service, string version, bool isSuccess, Exception ex)
        {
            if (service == null || string.IsNullOrEmpty(version))
            {
                logger.Warn("don't update detail, null parameter");
                return;
            }
            string serviceFullName = service.GetType().FullName;
            var runOnceDetailDto = new RunOnceDetailDto
                                       {
                                           PatchServiceFullName = serviceFullName,
                                           Version = version,
                                           IsSuccessful = isSuccess
                                       };
            // The Name "full type name -- version" is the key GenerateIdByOldData uses to find an
            // earlier record for the same patch and version.
            var systemSettingDto = new SystemSettingDto

                                       {
                                           Content = runOnceDetailDto,
                                           Type = SystemSettingType.RunOnceDetailDto,
                                           Name = string.Format("{0} -- {1}",serviceFullName,  version)
                                       };
            if (isSuccess)
            {
                runOnceDetailDto.Detail = string.Format("[{0}] execute successfully by version {1}", serviceFullName, version);
            }
            else
            {
                // The exception is formatted through its ToString, so the stored detail includes
                // its type, message and stack trace.
                runOnceDetailDto.Detail = string.Format("[{0}] execute failed by version {1}, errorMessage = {2}", serviceFullName, version, ex);
            }
            // An existing record's Id means that record is overwritten. Otherwise a new record is
            // created with a fresh Guid, so repeated runs for the same pair update a record rather
            // than add one.
            string id = GenerateIdByOldData(serviceFullName, version);
            if (string.IsNullOrEmpty(id))
            {
                systemSettingDto.Id= Guid.NewGuid().ToString();
                SystemOptionStubService.Create(systemSettingDto);
            }
            else
            {
                systemSettingDto.Id = id;
                SystemOptionStubService.Update(systemSettingDto);
            }
            logger.Info("update patch detail successful, fullname = {0}, version = {1}, isSuccessful = {2}", serviceFullName, version, isSuccess);
        }

        /// <summary>
        /// Returns the Id of the stored record whose Name matches exactly, or an empty string when
        /// there is none.
        /// </summary>
        private string GenerateIdByOldData(string fullName, string version)
        {
            string guid = string.Empty;
            List<SystemSettingDto> results = SystemOptionStubService.GetByType<RunOnceDetailDto>(SystemSettingType.RunOnceDetailDto);    //old data
            SystemSettingDto systemSettingDto = results.Find(s => string.Equals(string.Format("{0} -- {1}", fullName, version), s.Name, StringComparison.Ordinal));
            if (systemSettingDto != null)
            {
                return systemSettingDto.Id;
            }
            return guid;
        }

        /// <summary>
        /// Returns true when nothing is recorded yet and false for a null service. It also returns
        /// false when a successful record exists for the same full type name (ordinal) and version
        /// (ignoring case), so a failed record alone lets the patch run again.
        /// </summary>
        protected bool IsNeedRunService(List<RunOnceDetailDto> details, IRunOncePatchModuleService service, string version)
        {
            if (details == null || details.Count == 0)
            {
                return true;
            }
            if (service == null)
            {
                return false;
            }
            if (details.Exists(d => string.Equals(service.GetType().FullName, d.PatchServiceFullName, StringComparison.Ordinal) && d.IsSuccessful && string.Equals(version, d.Version, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads PatchVersionAttribute, including inherited ones; if several are found the last one
        /// wins. A null service or a reflection error yields an empty string.
        /// </summary>
        private string GetVersion(object service)
        {
            string version = string.Empty;
            if (service == null)
            {
                return version;
            }
            try
            {
                object[] values = service.GetType().GetCustomAttributes(typeof(PatchVersionAttribute), true);
                foreach (object value in values)
                {
                    var attribute = value as PatchVersionAttribute;
                    if (attribute != null)
                    {
                        version = attribute.Version;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
            }
            return version;
        }

    }
}

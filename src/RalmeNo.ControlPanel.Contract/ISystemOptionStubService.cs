/*
 * Declares setting, language and job lookups; JobMonitorDownloadLogs relies on its two sub-job
 * methods.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;

namespace RalmeNo.ControlPanel.Contract
{
    public interface ISystemOptionStubService
    {
        List<SystemSettingDto> GetByType(SystemSettingType type);

        /// <summary>
        /// T appears in no parameter, so callers must name it explicitly, as in
        /// GetByType&lt;X&gt;(type).
        /// </summary>
        List<SystemSettingDto> GetByType<T>(SystemSettingType type);

        SystemSettingDto GetByTypeAndName<T>(SystemSettingType type, string name);

        SystemSettingDto GetSystemSettingById(string id);

        bool Exit(string id);

        void Create(SystemSettingDto setting);

        void Update(SystemSettingDto setting);

        void Delete(string id);

        List<LanguageDto> GetAllUsableLanguages();

        List<BaseJobDto> GetJobsByPlanCategory(PlanCategory category);

        IList<SubJobDto> GetAllSubJobsByParentJobID(string parentJobId);

        void DeleteJob(string jobId);

        void ReloadI18NMessage(string culture);

        /// <summary>
        /// Returns nothing: JobMonitorDownloadLogs reads subJob.JobContext right after this call,
        /// relying on it to fill the argument.
        /// </summary>
        void LoadJobContext(SubJobDto subJob);
    }
}

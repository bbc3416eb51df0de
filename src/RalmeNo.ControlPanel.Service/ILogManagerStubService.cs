/*
 * Declares log manager operations over plans, jobs, job contexts, sub-jobs, system settings and
 * services. Create and Delete are overloaded by argument type. Of the Create overloads, only the
 * plan overload returns a value, a string.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;

namespace RalmeNo.ControlPanel.Service
{
    public interface ILogManagerStubService
    {
        List<LogManagerPlanDto> GetAllPlan();

        void Delete(LogManagerPlanDto plan);

        void Delete(string id);

        string Create(LogManagerPlanDto plan);

        void Create(LogManagerJobDto job);

        void Create(JobContextDto jobContext);

        void Create(SystemSettingDto setting);

        void Update(SystemSettingDto setting);

        void CreateSubJob(SubJobDto subJob);

        LogManagerPlanDto Load(string planId);

        List<SystemSettingDto> GetByType(SystemSettingType type);

        /// <summary>
        /// This differs from the non-generic GetByType above only by T. No argument carries T, so
        /// calls must spell out the type argument to pick this overload.
        /// </summary>
        List<SystemSettingDto> GetByType<T>(SystemSettingType type);

        IList<ServiceDto> GetAllServices();

        BaseJobDto LoadJobById(string jobId);
    }
}

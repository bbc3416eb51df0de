/*
 * Declares job pruning operations: reading system settings by type, loading a plan, creating a
 * job, a job context or a sub-job, and computing a long time cut from a job count and a category.
 */
using System.Collections.Generic;
using RalmeNo.GCommon.Contract.Server.ControlPanel.JobOptions.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.TaskOptions.Object;

namespace RalmeNo.ControlPanel.Service
{
    public interface IJobPruningStubService
    {
        /// <summary>
        /// T appears in no parameter, so the compiler cannot infer it and every caller must name it
        /// explicitly.
        /// </summary>
        List<SystemSettingDto> GetByType<T>(SystemSettingType type);

        PlanDto Load(string planId);

        void Create(JobPruningJobDto job);

        void Create(JobContextDto jobContext);

        void CreateSubJob(SubJobDto subJob);

        long GetTimeCut(int jobCount, int category);
    }
}

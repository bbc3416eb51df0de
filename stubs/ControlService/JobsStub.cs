// Stand-in for the Control Service's plans, jobs, sub jobs and job contexts, and for its job runner: a job handed on
// runs its sub jobs (one after another, or all at once) and then reaches a finished state (see ControlServiceRecords).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RalmeNo.Common;
using RalmeNo.ControlPanel.Service;
using RalmeNo.ControlPanel.Service.JobChecker;
using RalmeNo.GCommon.Contract.Server.ControlPanel.JobOptions.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.TaskOptions.Object;
using RalmeNo.GCommon.Utility;
using LogManagerModule = RalmeNo.GCommon.Contract.AveModuleContract.ModuleContract.DocAvePlatform.ControlPanel.LogManager;

namespace RalmeNo.ControlService.Stub
{
    public class JobsStub : ILogManagerStubService, IJobPruningStubService, IJobMonitorOptionService, IJobCheckerStubService
    {
        private readonly ControlServiceRecords records;

        public JobsStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public List<LogManagerPlanDto> GetAllPlan()
        {
            return records.All<LogManagerPlanDto>();
        }

        public void Delete(LogManagerPlanDto plan)
        {
            records.Remove<LogManagerPlanDto>(p => p.Id == plan.Id);
        }

        public void Delete(string id)
        {
            records.Remove<SystemSettingDto>(s => s.Id == id);
        }

        public string Create(LogManagerPlanDto plan)
        {
            records.Add(plan);
            return plan.Id;
        }

        public void Create(LogManagerJobDto job)
        {
            records.Add(job);
        }

        public void Create(JobPruningJobDto job)
        {
            records.Add(job);
        }

        public void Create(JobContextDto jobContext)
        {
            records.Add(jobContext);
        }

        public void Create(SystemSettingDto setting)
        {
            setting.Id = setting.Id ?? Guid.NewGuid().ToString();
            records.Add(setting);
        }

        public void Update(SystemSettingDto setting)
        {
            records.Replace<SystemSettingDto>(s => s.Id == setting.Id, setting);
        }

        public void CreateSubJob(SubJobDto subJob)
        {
            records.Add(subJob);
        }

        public LogManagerPlanDto Load(string planId)
        {
            return records.First<LogManagerPlanDto>(p => p.Id == planId);
        }

        PlanDto IJobPruningStubService.Load(string planId)
        {
            return records.First<PlanDto>(p => p.Id == planId);
        }

        public List<SystemSettingDto> GetByType(SystemSettingType type)
        {
            return records.Find<SystemSettingDto>(s => s.Type == type);
        }

        public List<SystemSettingDto> GetByType<T>(SystemSettingType type)
        {
            return GetByType(type);
        }

        public IList<ServiceDto> GetAllServices()
        {
            return records.All<ServiceDto>();
        }

        public BaseJobDto LoadJobById(string jobId)
        {
            return records.First<BaseJobDto>(j => j.Id == jobId);
        }

        public long GetTimeCut(int jobCount, int category)
        {
            BaseJobDto job = records.Find<BaseJobDto>(j => j.Category == category).OrderByDescending(j => j.StartTime).Skip(jobCount).FirstOrDefault();
            return job == null ? 0 : job.StartTime;
        }

        public void Run(BaseJobDto mainJob, bool serial)
        {
            BaseJobDto job = LoadJobById(mainJob.Id) ?? mainJob;
            AveThreadUtility.StartThread(() => RunJob(job, serial), "JobRunner");
        }

        private void RunJob(BaseJobDto job, bool serial)
        {
            job.State = (int)JobState.Running;
            List<SubJobDto> subJobs = records.Find<SubJobDto>(s => s.ParentId == job.Id);
            if (serial)
            {
                subJobs.ForEach(RunSubJob);
            }
            else
            {
                Task.WaitAll(subJobs.Select(s => Task.Run(() => RunSubJob(s))).ToArray());
            }
            job.State = (int)(subJobs.All(s => s.State == (int)JobState.Completed) ? JobState.Completed : JobState.Exception);
        }

        private void RunSubJob(SubJobDto subJob)
        {
            subJob.State = (int)JobState.Running;
            JobContextDto context = records.First<JobContextDto>(c => c.JobId == subJob.Id);
            bool done = context != null && (subJob.Type != LogManagerModule.JOB_TYPE_LOG_MANAGER || records.First<ServiceDto>(s => s.Id == context.Content) != null);
            subJob.State = (int)(done ? JobState.Completed : JobState.Exception);
        }
    }
}

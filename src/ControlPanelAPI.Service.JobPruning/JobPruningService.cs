/*
 * Reads job pruning settings and turns them into a pruning job. SchedulePruneNow stores one main
 * job for the plan named in the first schedule, then stores one sub job per rule in
 * settings.Detail, each with its rule serialized into a job context, and finally hands the main
 * job to the JobChecker for notification. ComputeTime turns a single rule into a cut-off in UTC
 * ticks: it counts a day, week or month lifecycle back from today, or asks the stub service for
 * count-based rules. Storage goes through the injected JobPruningStubService and job ids come from
 * IdService, so both must be set before use.
 */
using RalmeNo.Common;
using RalmeNo.Common.Util;
using RalmeNo.ControlPanel.API.I18N;
using RalmeNo.ControlPanel.Resource.I18N;
using RalmeNo.ControlPanel.Service;
using RalmeNo.ControlPanel.Service.JobChecker;
using RalmeNo.ControlPanel.Service.JobChecker.Model;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.AveModuleContract;
using RalmeNo.GCommon.Contract.Common;
using RalmeNo.GCommon.Contract.CentralAdmin.Object;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.DataManager.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.JobOptions.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.TaskOptions.Object;
using RalmeNo.GCommon.Contract.Server.Service;
using RalmeNo.GCommon.Contract.Service;
using RalmeNo.GCommon.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace ControlPanelAPI.Service.JobPruning
{
    class JobPruningService : IMJobPruningService
    {
        public IJobPruningStubService JobPruningStubService { get; set; }

        public SubJobManager JobChecker { get; set; }

        public IMIdService IdService { get; set; }

        /// <summary>
        /// The logger is static and created for the declaring type, so every instance writes
        /// through the same logger.
        /// </summary>
        public static AveLogger mLog = AveLogger.GetInstance(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public JobPruningRuleDto GetPruningSettings()
        {
            //Get data purge settings from DB
            List<SystemSettingDto> sysDtos = JobPruningStubService.GetByType<JobPruningRuleDto>(SystemSettingType.Prune_Job_Settings);
            // An empty result means no pruning setting is stored, and callers get null. When
            // several settings exist only the first is used, and the as-cast yields null if its
            // Content is not a JobPruningRuleDto.
            if (sysDtos.Count == 0)
            {
                mLog.Warn(ControlPanelResource.JobPruningServiceCannotFindAnyPruningSetting);
                return null;
            }
            return sysDtos[0].Content as JobPruningRuleDto;
        }

        public string SchedulePruneNow(JobPruningRuleDto settings)
        {
            // Only the first schedule's PlanId is used, and an empty schedule list throws here
            // before any job is created.
            string planId = settings.Setting.JobPruningScheduleDtos[0].PlanId;
            JobState state = JobState.Waiting;
            // The main job is stored first so that its Id exists before the sub jobs reference it
            // as ParentId. Notification comes last, after every sub job has been stored.
            JobPruningJobDto mainJob = CreateMainJob(state, planId);
            CreateSubJob(mainJob, settings);
            JobChecker.Notification(mainJob, new SimpleSerialModel());
            return mainJob.Id;
        }

        private void SaveNotificationInfo(JobPruningPlanDto dto, ProfileDto profile)
        {
            if (profile == null)
            {
                return;
            }
            if (dto.Profiles == null)
            {
                dto.Profiles = new List<ProfileDto>();
            }
            dto.Profiles.Add(profile);
        }

        private JobPruningJobDto CreateMainJob(JobState state, string planId)
        {
            JobPruningJobDto mainJob = new JobPruningJobDto();

            #region 向主作业写入创建和修改用户
            // The logged-on web user takes precedence, and the plan's creator is used only when
            // there is no such user. If neither is found, ObjectInfo stays unset on the main job.
            string user = WebUtil.LogOnUserId;
            PlanDto purgeDto = JobPruningStubService.Load(planId);
            if (purgeDto != null && purgeDto.ObjectInfo != null && string.IsNullOrEmpty(user))
            {
                user = purgeDto.ObjectInfo.CreatedUserId;
            }
            if (!string.IsNullOrEmpty(user))
            {
                ObjectInfoDto oInfo = new ObjectInfoDto();
                oInfo.CreatedUserId = user;
                oInfo.ModifiedUserId = user;
                mainJob.ObjectInfo = oInfo;
            }
            #endregion 向主作业写入创建和修改用户

            mainJob.Type = ModuleContract.DocAvePlatform.ControlPanel.JobPruning.JOB_TYPE_JOB_PRUNING;
            mainJob.Id = IdService.GenerateJobId(mainJob.Type);
            // StartTime is stored as UTC ticks, the same unit that ComputeTime returns.
            mainJob.StartTime = DateTime.UtcNow.Ticks;
            mainJob.State = (int)state;
            mainJob.Category = (int)PlanCategory.JobPruning;
            mainJob.PlanName = I18NEntity.Get(I18NEntity.ModuleKey, "Instance Plan");
            mainJob.PlanId = planId;
            // UserName takes the plan's CreateBy value, which is separate from the CreatedUserId
            // chosen above, and is null when the plan or its ObjectInfo was not found.
            mainJob.UserName = purgeDto != null && purgeDto.ObjectInfo != null ? purgeDto.ObjectInfo.CreateBy : null;
            JobPruningStubService.Create(mainJob);
            mLog.Info(string.Format(ControlPanelResource.JobPruningServicemainJob, mainJob));
            return mainJob;
        }

        private void CreateSubJob(JobPruningJobDto mainJob, JobPruningRuleDto settings)
        {
            int index = 0;
            foreach (var setting in settings.Detail)
            {
                // Ids append a zero-padded three-digit index to the main id, so main id J1 gives
                // J1_000, J1_001 and so on. Weight uses integer division: with 3 rules each gets
                // 33, totalling 99. An empty Detail list never reaches this division because the
                // loop body does not run.
                SubJobDto subJob = new SubJobDto()
                {
                    ParentId = mainJob.Id,
                    Id = string.Format(mainJob.Id + "_{0:D3}", index),
                    Weight = 100 / settings.Detail.Count,
                    State = -1,
                    Type = ModuleContract.DocAvePlatform.ControlPanel.JobPruning.JOB_TYPE_JOB_PRUNING
                };

                // The rule travels as DataContract-serialized content in a job context keyed by
                // the sub job id, and that context is stored before the sub job record itself.
                subJob.JobContext = new JobContextDto()
                {
                    JobId = subJob.Id,
                    Content = SerializerHelper.SerializeByDataContractSerializer(setting)
                };
                JobPruningStubService.Create(subJob.JobContext);
                index++;
                mLog.Info(string.Format(ControlPanelResource.JobPruningServicesubJob, subJob));
                JobPruningStubService.CreateSubJob(subJob);
            }
        }
        public long ComputeTime(JobPruningRuleDetailDto rule)
        {
            // Date rules return local midnight converted to UTC. With LifeCycle 3 and a day
            // interval the cut-off is midnight two days ago, so the window covers three calendar
            // days including today. With LifeCycle 2 and a week interval it goes back 13 days.
            // With LifeCycle 1 and a month interval it is one month back plus one day.
            if (rule.PruningRuleType == PruningRuleType.RuleByDate)
            {
                DateTime localTime = DateTime.Now;
                switch (rule.LifeCycleInterval)
                {
                    case PruneLifeCycleInterval.LifeCycleDay:
                        var day =
                            localTime.AddDays(-(rule.LifeCycle - 1)).Date;
                        var dayUtc = TimeZoneInfo.ConvertTimeToUtc(day);
                        return dayUtc.Ticks;
                    case PruneLifeCycleInterval.LifeCycleWeek:
                        {
                            var week =
                               localTime.AddDays(-(rule.LifeCycle * 7 - 1)).Date;
                            var weekUtc = TimeZoneInfo.ConvertTimeToUtc(week);
                            return weekUtc.Ticks;
                        }
                    case PruneLifeCycleInterval.LifeCycleMonth:
                        {
                            var month =
                                (localTime.AddMonths(-rule.LifeCycle)).AddDays(1).Date;
                            var monthUtc = TimeZoneInfo.ConvertTimeToUtc(month);
                            return monthUtc.Ticks;
                        }
                    // An unrecognised interval is logged and yields 0, the same value returned for
                    // an unknown rule type.
                    default:
                        mLog.Info(ControlPanelResource.JobPruningServiceLifeCycleInterval + rule.LifeCycleInterval);
                        return 0;
                }
            }
            if (rule.PruningRuleType == PruningRuleType.RuleByCount)
            {
                // Count-based rules leave the cut-off entirely to the stub service, which receives
                // the rule's JobCount and Category.
                return JobPruningStubService.GetTimeCut(rule.JobCount, rule.Category);
            }
            return 0;
        }
    }
}

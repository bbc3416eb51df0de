/*
 * Tests the log manager, job pruning, job monitor and run-once patch services against TestHost,
 * which supplies service clients, a started host and the in-memory Records store that the tests
 * seed with DTOs and then inspect. The log tests add service and setting records, call the
 * service, then check job states, the log config the host's agent received, or a downloaded zip.
 * The pruning tests check the main job with one sub job per rule, and how ComputeTime derives a
 * cut time. The patch tests swap the patch manager's list through RunPatches, start the host, then
 * read back RunOnceDetailDto records and the static Ran list that the nested patch classes fill.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Ionic.Zip;
using RalmeNo.Common;
using RalmeNo.Common.Util;
using RalmeNo.ControlPanel.API.Service.RunOnceService.Impl;
using RalmeNo.ControlPanel.Host;
using RalmeNo.ControlPanel.Service.JobActionService.Impl;
using RalmeNo.GCommon.Contract.Common;
using RalmeNo.GCommon.Contract.ControlItems.JobMonitor;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Common.Attribute;
using RalmeNo.GCommon.Contract.Server.Common.Download;
using RalmeNo.GCommon.Contract.Server.Common.RunOnce;
using RalmeNo.GCommon.Contract.Server.ControlPanel.DataManager.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.JobOptions.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.TaskOptions.Object;
using RalmeNo.GCommon.Contract.Server.Service;
using RalmeNo.GCommon.Utility;
using Xunit;

namespace ControlPanel.Tests
{
    public class JobsTests
    {
        /// <summary>
        /// Each nested patch class appends its version here when it runs. RunPatches clears the
        /// list before each run, so an assertion sees only the order of that run's executions.
        /// </summary>
        private static readonly List<string> Ran = new List<string>();

        /// <summary>
        /// Two log jobs are started: one for a known agent, and one that names a service
        /// ("removed") with no record.
        /// </summary>
        [Fact]
        public void LogJobsOfServicesFinish()
        {
            var logManager = TestHost.Client<IMLogManagerService>("LogManagerService");
            TestHost.Records.Add(new ServiceDto { Id = "control", Type = ServiceType.ControlService, Status = ServiceActive.Active });
            TestHost.Records.Add(new ServiceDto { Id = "agent", Type = ServiceType.Agent, Status = ServiceActive.Active });
            TestHost.Records.Add(new SystemSettingDto { Id = "log", Type = SystemSettingType.LogManager, Content = new LogManagerDto { TotalLog = 7 } });

            string jobId = logManager.GetLogJobIdByService(new List<string> { "agent" });
            string failedJobId = logManager.RunNow(new List<string> { "control", "removed" }, null);

            // This job is read without waiting, so the test expects it to be completed by the time
            // GetLogJobIdByService returns. The RunNow job below is polled through WaitFinished
            // instead.
            Assert.Equal((int)JobState.Completed, TestHost.Records.First<BaseJobDto>(j => j.Id == jobId).State);
            Assert.Equal(2, TestHost.Records.Find<SubJobDto>(s => s.ParentId == jobId && s.State == (int)JobState.Completed).Count);
            // The missing "removed" service is expected to end the job in the Exception state
            // rather than Completed.
            Assert.Equal((int)JobState.Exception, WaitFinished(failedJobId).State);
            // The 7 comes back from the LogManager setting record added above, not from a default.
            Assert.Equal(7, logManager.GetSystemSettings().TotalLog);
        }

        /// <summary>
        /// Saving pushes the log level and log file limits to a live agent and stores them; an
        /// agent nobody listens for makes Save fault.
        /// </summary>
        [Fact]
        public void SaveChangesTheLogLevelOnTheAgentAndInTheServiceRecord()
        {
            var logManager = TestHost.Client<IMLogManagerService>("LogManagerService");
            ControlPanelHost host = TestHost.Start();
            // The agent record points at the port from app settings, which is where the started
            // host serves its agent endpoint for host.Agent to record.
            int agentPort = int.Parse(AppSettings.GetIfExist("AgentPort"));
            TestHost.Records.Add(new ServiceDto { Id = "agent", Type = ServiceType.Agent, Address = "127.0.0.1", Port = agentPort, Status = ServiceActive.Active });

            logManager.Save(new Dictionary<string, int> { { "agent", 4 } }, new LogManagerDto { TotalLog = 5, PerSizeLog = 10 });

            // The last config the host's agent received carries the per-service level 4, with
            // TotalLog 5 as MaxFileCount and PerSizeLog 10 as MaxFileSize.
            LogConfig sent = host.Agent.LogConfigs.Last();
            Assert.Equal(new[] { 4, 5, 10 }, new[] { sent.LogLevel, sent.MaxFileCount, sent.MaxFileSize });
            Assert.Equal(4, TestHost.Records.First<ServiceDto>(s => s.Id == "agent").LogLevel);
            LogManagerDto stored = logManager.GetSystemSettings();
            Assert.Equal(new[] { 5, 10 }, new[] { stored.TotalLog, stored.PerSizeLog });
            // FreePort gives a port on which this test starts no agent, so saving for this record
            // is expected to raise a FaultException.
            TestHost.Records.Add(new ServiceDto { Id = "offline", Type = ServiceType.Agent, Address = "127.0.0.1", Port = TestHost.FreePort(), Status = ServiceActive.Active });
            Assert.ThrowsAny<FaultException>(() => logManager.Save(new Dictionary<string, int> { { "offline", 2 } }, new LogManagerDto { TotalLog = 5, PerSizeLog = 10 }));
        }

        [Fact]
        public void CollectedLogsOfALogJobDownloadAsZipWithTheControlServiceLog()
        {
            var logManager = TestHost.Client<IMLogManagerService>("LogManagerService");
            // The download handler comes from the started host, while the log job is started
            // through the service client.
            IDownloadable download = TestHost.Start().Get<JobMonitorDownloadLogs>();
            TestHost.Records.Add(new ServiceDto { Id = "control", Type = ServiceType.ControlService, Status = ServiceActive.Active });
            var query = new NameValueCollection { { "jobId", logManager.RunNow(new List<string> { "control" }, null) }, { "fileName", "logs.zip" } };

            using (Stream stream = download.GetDownloadStream(query))
            using (ZipFile zip = ZipFile.Read(stream))
            using (var jobLogs = new MemoryStream())
            {
                // The downloaded zip nests the job's logs as a second zip, so that entry is
                // extracted and opened in turn.
                zip["JobLogs/jobLogs.zip"].Extract(jobLogs);
                // Extract leaves the memory stream at its end, so it is rewound before
                // ZipFile.Read parses it.
                jobLogs.Position = 0;
                Assert.NotNull(ZipFile.Read(jobLogs)["ControlService.log"]);
            }
            download.DownloadCompleted(query);

            // After DownloadCompleted, the temp copy named by the query's fileName is expected to
            // be gone from the install path.
            Assert.False(File.Exists(Path.Combine(WebUtil.GetInstallPath(), "temp", "logs.zip")));
        }

        /// <summary>
        /// One schedule for plan "plan" and two rule details (JobCount 5, LifeCycle 2) are expected
        /// to yield one pruning job with one sub job per rule.
        /// </summary>
        [Fact]
        public void SchedulePruneNowCreatesMainJobAndSubJobPerRule()
        {
            var pruning = TestHost.Client<IMJobPruningService>("JobPruningService");
            TestHost.Records.Add(new PlanDto { Id = "plan", ObjectInfo = new ObjectInfoDto { CreateBy = "admin" } });
            TestHost.Records.Add(new SystemSettingDto
            {
                Type = SystemSettingType.Prune_Job_Settings,
                Content = new JobPruningRuleDto
                {
                    Setting = new JobPruningSettingDto { JobPruningScheduleDtos = new List<JobPruningScheduleDto> { new JobPruningScheduleDto { PlanId = "plan" } } },
                    Detail = new List<JobPruningRuleDetailDto> { new JobPruningRuleDetailDto { JobCount = 5 }, new JobPruningRuleDetailDto { LifeCycle = 2 } }
                }
            });

            string jobId = pruning.SchedulePruneNow(pruning.GetPruningSettings());

            // Single also asserts that exactly one pruning job record was created.
            JobPruningJobDto job = TestHost.Records.All<JobPruningJobDto>().Single();
            Assert.Equal(job.Id, jobId);
            // Ordered by id, the sub jobs' serialized contexts are expected to come back in rule
            // order: the count rule first, then the life-cycle rule.
            List<JobPruningRuleDetailDto> rules = TestHost.Records.Find<SubJobDto>(s => s.ParentId == job.Id).OrderBy(s => s.Id)
                .Select(s => SerializerHelper.DeserializeByDataContractSerializer<JobPruningRuleDetailDto>(s.JobContext.Content)).ToList();
            Assert.StartsWith(ModuleContract.DocAvePlatform.ControlPanel.JobPruning.JOB_TYPE_JOB_PRUNING, job.Id);
            // The job's user name is taken from the plan's CreateBy.
            Assert.Equal("admin", job.UserName);
            Assert.Equal(new[] { 5, 0 }, rules.Select(r => r.JobCount));
            Assert.Equal(new[] { 0, 2 }, rules.Select(r => r.LifeCycle));
            Assert.Equal((int)JobState.Completed, WaitFinished(job.Id).State);
            JobPruningRuleDto removedPlan = pruning.GetPruningSettings();
            // The schedule now names a plan with no record, and a job is still expected to be
            // created and to keep that plan id.
            removedPlan.Setting.JobPruningScheduleDtos[0].PlanId = "removed";
            string orphanId = pruning.SchedulePruneNow(removedPlan);
            Assert.Equal("removed", TestHost.Records.First<JobPruningJobDto>(j => j.Id == orphanId).PlanId);
        }

        /// <summary>
        /// ComputeTime derives the time before which jobs are pruned, either from a life cycle
        /// counted back from today or from a number of jobs of one category to keep.
        /// </summary>
        [Fact]
        public void ComputeTimeCutsByDateAndByCount()
        {
            var pruning = TestHost.Client<IMJobPruningService>("JobPruningService");
            foreach (long start in new long[] { 100, 300, 200 })
            {
                TestHost.Records.Add(new JobPruningJobDto { Id = "job" + start, Category = 7, StartTime = start });
            }
            // The category 8 job is the newest of all, so it would change the by-count result if
            // the category filter were ignored.
            TestHost.Records.Add(new JobPruningJobDto { Id = "other", Category = 8, StartTime = 400 });
            Func<PruneLifeCycleInterval, int, long> byDate = (interval, cycle) => pruning.ComputeTime(new JobPruningRuleDetailDto { LifeCycleInterval = interval, LifeCycle = cycle });

            // Today counts as the first day of the cycle: 3 days gives today, -1 and -2, so the
            // cut is local midnight two days back, as UTC ticks.
            Assert.Equal(TimeZoneInfo.ConvertTimeToUtc(DateTime.Today.AddDays(-2)).Ticks, byDate(PruneLifeCycleInterval.LifeCycleDay, 3));
            // 2 weeks is 14 days counted the same way, so the cut is today minus 13 days.
            Assert.Equal(TimeZoneInfo.ConvertTimeToUtc(DateTime.Today.AddDays(-13)).Ticks, byDate(PruneLifeCycleInterval.LifeCycleWeek, 2));
            Assert.Equal(TimeZoneInfo.ConvertTimeToUtc(DateTime.Today.AddMonths(-1).AddDays(1)).Ticks, byDate(PruneLifeCycleInterval.LifeCycleMonth, 1));
            // Category 7 starts sorted newest first are 300, 200, 100. Keeping 1 job gives the
            // start of the second newest, 200. The category 8 job at 400 is left out, or the
            // answer would be 300.
            Assert.Equal(200, pruning.ComputeTime(new JobPruningRuleDetailDto { PruningRuleType = PruningRuleType.RuleByCount, JobCount = 1, Category = 7 }));
            // Keeping 3 leaves no fourth job in category 7, so 0 is returned.
            Assert.Equal(0, pruning.ComputeTime(new JobPruningRuleDetailDto { PruningRuleType = PruningRuleType.RuleByCount, JobCount = 3, Category = 7 }));
        }

        [Fact]
        public void LoadJobAnswersStoredJob()
        {
            var monitor = TestHost.Client<IJobMonitorAPIService>("JobMonitorAPIService");
            TestHost.Records.Add(new LogManagerJobDto { Id = "stored", State = 3, PlanName = "plan" });

            BaseJobDto job = monitor.LoadJob("stored");

            // IsType checks that the derived LogManagerJobDto and its PlanName survive the service
            // call, not only the BaseJobDto fields.
            Assert.Equal("plan", Assert.IsType<LogManagerJobDto>(job).PlanName);
            Assert.Equal(3, job.State);
        }

        /// <summary>
        /// A first start runs both version patch managers in version order. A second start with
        /// successful detail records for them leaves those records as they are.
        /// </summary>
        [Fact]
        public void VersionPatchManagersRunOnceAtStartInVersionOrder()
        {
            ControlPanelHost host = TestHost.Start();
            host.Initialize();

            Assert.Equal(new[] { "6.0.1.0000 True", "6.1.0.0000 True" }, Details().Select(d => d.Version + " " + d.IsSuccessful));
            Assert.Equal(new[] { typeof(PatchManager6_0_1_0000Impl).FullName, typeof(PatchManager6_1_0_0000Impl).FullName }, Details().Select(d => d.PatchServiceFullName));
            // The details from the first start are replaced with marked ones. If the managers ran
            // again, their new details would not read "earlier start".
            TestHost.Records.Remove<SystemSettingDto>(s => s.Type == SystemSettingType.RunOnceDetailDto);
            AddDetail(new RunOnceDetailDto { PatchServiceFullName = typeof(PatchManager6_0_1_0000Impl).FullName, Version = "6.0.1.0000", IsSuccessful = true, Detail = "earlier start" });
            AddDetail(new RunOnceDetailDto { PatchServiceFullName = typeof(PatchManager6_1_0_0000Impl).FullName, Version = "6.1.0.0000", IsSuccessful = true, Detail = "earlier start" });
            host.Initialize();

            Assert.Equal(new[] { "earlier start", "earlier start" }, Details().Select(d => d.Detail));
        }

        /// <summary>
        /// Two successful details exist, one for EarlierPatch under "6.0.0" (its attribute says
        /// "6.0.1") and one for LaterPatch under its own "6.1.0".
        /// </summary>
        [Fact]
        public void FailedPatchIsRecordedAndRunAgainWhileSuccessfulOnesOfTheVersionAreSkipped()
        {
            ControlPanelHost host = TestHost.Start();
            AddDetail(new RunOnceDetailDto { PatchServiceFullName = typeof(EarlierPatch).FullName, Version = "6.0.0", IsSuccessful = true });
            AddDetail(new RunOnceDetailDto { PatchServiceFullName = typeof(LaterPatch).FullName, Version = "6.1.0", IsSuccessful = true });

            // The patches are given out of version order and the host is started twice.
            RunPatches(host, new IRunOncePatchModuleService[] { new LaterPatch(), new FailingPatch(), new EarlierPatch() }, 2);

            // First start: 6.0.1 runs, because the stored version "6.0.0" does not match, then
            // 6.0.5 runs and fails. 6.1.0 is skipped because a success is recorded for its
            // version. Second start: only the failed 6.0.5 runs again.
            Assert.Equal(new[] { "6.0.1", "6.0.5", "6.0.5" }, Ran);
            // Single also requires that the two failed runs leave one detail record for the patch,
            // not one per run.
            Assert.False(Details().Single(d => d.PatchServiceFullName == typeof(FailingPatch).FullName).IsSuccessful);
        }

        /// <summary>
        /// A run-once stamp held by another holder blocks the patches. An old stamp is waited out,
        /// and a stamp whose holder removes it ends the run without patching.
        /// </summary>
        [Fact]
        public void RunOnceWaitsForAnExistingStampToExpireAndSkipsThePatchesWhenItsHolderEnds()
        {
            ControlPanelHost host = TestHost.Start();
            const string stampId = "939f956a-472c-48a7-90ad-0833968b5347634788069973380550";
            // The stamp's Name holds UTC ticks dated 297 seconds back, so it is old but still
            // present when the run starts.
            TestHost.Records.Add(new SystemSettingDto { Id = stampId, Type = SystemSettingType.RunOnceDto, Name = DateTime.UtcNow.AddSeconds(-297).Ticks.ToString() });
            Stopwatch watch = Stopwatch.StartNew();

            RunPatches(host, new IRunOncePatchModuleService[] { new EarlierPatch() }, 1);

            // The run is expected to wait at least 2 seconds for that stamp, then run the patch
            // and remove the stamp.
            Assert.InRange(watch.Elapsed.TotalSeconds, 2, 30);
            Assert.Equal(new[] { "6.0.1" }, Ran);
            Assert.Empty(TestHost.Records.Find<SystemSettingDto>(s => s.Type == SystemSettingType.RunOnceDto));

            // The success recorded for 6.0.1 above is removed, so that an empty Ran can only come
            // from the stamp handling and not from the skip rule.
            TestHost.Records.Remove<SystemSettingDto>(s => s.Type == SystemSettingType.RunOnceDetailDto);
            TestHost.Records.Add(new SystemSettingDto { Id = stampId, Type = SystemSettingType.RunOnceDto, Name = DateTime.UtcNow.Ticks.ToString() });
            // A fresh stamp is removed from another thread after 1.5 seconds, while RunPatches is
            // waiting on it.
            new Thread(() => { Thread.Sleep(1500); TestHost.Records.Remove<SystemSettingDto>(s => s.Id == stampId); }).Start();
            RunPatches(host, new IRunOncePatchModuleService[] { new EarlierPatch() }, 1);

            Assert.Empty(Ran);
        }

        /// <summary>
        /// Polls the job record up to 100 times, 100 ms apart (about 10 seconds), until it is
        /// Completed or Exception. The job is returned either way, so the caller's assertion shows
        /// the last state seen.
        /// </summary>
        private static BaseJobDto WaitFinished(string jobId)
        {
            BaseJobDto job = TestHost.Records.First<BaseJobDto>(j => j.Id == jobId);
            for (int i = 0; i < 100 && job.State != (int)JobState.Completed && job.State != (int)JobState.Exception; i++)
            {
                Thread.Sleep(100);
            }
            return job;
        }

        /// <summary>
        /// Runs the given patches through the host's one DefaultPatchManagerServiceImpl, calling
        /// Initialize once per start. Single throws if the host holds no such instance or more than
        /// one.
        /// </summary>
        private static void RunPatches(ControlPanelHost host, IRunOncePatchModuleService[] patches, int starts)
        {
            DefaultPatchManagerServiceImpl manager = host.Instances.OfType<DefaultPatchManagerServiceImpl>().Single();
            // The manager's own list is kept so that the finally block can put it back, even when
            // Initialize throws.
            List<IRunOncePatchModuleService> started = manager.PatchService;
            Ran.Clear();
            manager.PatchService = patches.ToList();
            try
            {
                for (int i = 0; i < starts; i++)
                {
                    host.Initialize();
                }
            }
            finally
            {
                manager.PatchService = started;
            }
        }

        /// <summary>
        /// Stores a detail in the same form Details reads back: a RunOnceDetailDto setting with a
        /// fresh id.
        /// </summary>
        private static void AddDetail(RunOnceDetailDto detail)
        {
            TestHost.Records.Add(new SystemSettingDto { Id = Guid.NewGuid().ToString(), Type = SystemSettingType.RunOnceDetailDto, Content = detail });
        }

        /// <summary>
        /// A setting of this type whose Content is not a RunOnceDetailDto yields a null entry,
        /// because of the "as" cast.
        /// </summary>
        private static List<RunOnceDetailDto> Details()
        {
            return TestHost.Records.Find<SystemSettingDto>(s => s.Type == SystemSettingType.RunOnceDetailDto).Select(s => s.Content as RunOnceDetailDto).ToList();
        }

        /// <summary>
        /// The PatchVersion value is what the manager orders patches by and matches against a
        /// detail's Version, as the tests above assert.
        /// </summary>
        [PatchVersion("6.0.1")]
        private class EarlierPatch : IRunOncePatchModuleService
        {
            public void Execute()
            {
                Ran.Add("6.0.1");
            }
        }

        /// <summary>
        /// Ran is appended to before the throw, so each failed attempt still shows in the list.
        /// </summary>
        [PatchVersion("6.0.5")]
        private class FailingPatch : IRunOncePatchModuleService
        {
            public void Execute()
            {
                Ran.Add("6.0.5");
                throw new InvalidOperationException("patch failed");
            }
        }

        [PatchVersion("6.1.0")]
        private class LaterPatch : IRunOncePatchModuleService
        {
            public void Execute()
            {
                Ran.Add("6.1.0");
            }
        }
    }
}

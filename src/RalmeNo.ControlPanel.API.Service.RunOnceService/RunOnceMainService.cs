/*
 * Runs the one-time patches when the service is initialized, using a stamp record with a fixed Id
 * as a lock so that one instance executes them at a time. ExecuteRunOnce inserts the stamp, waits
 * while another instance holds it, and then calls DefaultPatchServiceManager.ExecutePatch. It
 * deletes all stamps afterwards, whether the patches ran or not. Errors never escape Initialize;
 * they are only logged.
 */
using RalmeNo.Common.DataInitialization;
using RalmeNo.ControlPanel.Contract;
using RalmeNo.GCommon;
using RalmeNo.GCommon.Contract.Server.Common.RunOnce;
using System;
using System.Reflection;
using System.Threading;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;

namespace RalmeNo.ControlPanel.API.Service.RunOnceService
{
    class RunOnceMainService:IRunOncePatchService, IInitializer
    {
        private static AveLogger logger = AveLogger.GetInstance(MethodInfo.GetCurrentMethod().DeclaringType);

        private const string GuidKey = "939f956a-472c-48a7-90ad-0833968b5347634788069973380550";
        /// <summary>
        /// Static failure counter shared by every call of DeleteAllStamp. It starts at 1 and limits
        /// the recursive retries.
        /// </summary>
        private static int DeleteAttempts = 1;
        public IPatchServiceManager DefaultPatchServiceManager { get; set; }
        public ISystemOptionStubService SystemOptionStubService {get; set;}

        private int limitSeconds;
        /// <summary>
        /// Values below 1, including the unset 0, fall back to 300 seconds of waiting for another
        /// holder's stamp.
        /// </summary>
        public int LimitSeconds
        {
            get
            {
                if (limitSeconds < 1)
                {
                    return 300;
                }
                return limitSeconds;
            }
            set { limitSeconds = value; }
        }

        public void Initialize()
        {
            try
            {
                ExecuteRunOnce();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
            }
        }

        public void ExecuteRunOnce()
        {
            try
            {
                long current = DateTime.UtcNow.Ticks;
                logger.Info("begin check run once , stamp = {0}", current);
                if (!CheckRuleAndWait(current))
                {
                    logger.Warn("no need execute run once.");
                    return;
                }
                logger.Info("begin execute run once");
                DefaultPatchServiceManager.ExecutePatch();
            }
            catch (Exception ex)
            {
                logger.Error("execute run once error");
                logger.Error(ex.Message, ex);
            }
            finally
            {
                // Runs after skipped, failed and successful runs alike, releasing the stamp for
                // the next start.
                DeleteAllStamp();
            }
            
        }

        private bool CheckRuleAndWait(long stamp)
        {
            try
            {
                // If creating the stamp record with the fixed GuidKey Id throws, the code reads
                // the existing stamp and waits instead.
                InsertStamp(stamp);
            }
            catch (Exception e)
            {
                logger.Error(e.Message, e);
                SystemSettingDto settingDto = SystemOptionStubService.GetSystemSettingById(GuidKey);
                long old = stamp;
                if (settingDto != null)
                {
                    // The existing stamp's Name holds its creation ticks. If parsing fails,
                    // TryParse sets old to 0, the elapsed time is huge and the wait is skipped. A
                    // missing record leaves old at this run's stamp, so the full limit is waited.
                    long.TryParse(settingDto.Name, out old);
                }
                // Example: with the default 300 seconds and a stamp written 100 seconds ago, this
                // polls once a second for up to about 200 more seconds.
                while (new TimeSpan(DateTime.UtcNow.Ticks - old).TotalSeconds < LimitSeconds)
                {
                    Thread.Sleep(1000);
                    // If the stamp disappears, the other holder has finished, so this instance
                    // returns false and skips the patches.
                    if (!SystemOptionStubService.Exit(GuidKey))
                    {
                        logger.Info("guid key don't exit.");
                        return false;
                    }
                }
                // After the limit the old stamp counts as stale, so all stamps are removed and
                // this run's stamp is written. A failure here propagates to ExecuteRunOnce.
                DeleteAllStamp();
                InsertStamp(stamp);
            }
            return true;
        }

        private void DeleteAllStamp()
        {
            try
            {
                var systemSettingDtos = SystemOptionStubService.GetByType(SystemSettingType.RunOnceDto);
                if (systemSettingDtos == null || systemSettingDtos.Count == 0)
                {
                    return;
                }
                foreach (var systemSettingDto in systemSettingDtos)
                {
                    if (systemSettingDto != null)
                    {
                        SystemOptionStubService.Delete(systemSettingDto.Id);
                        logger.Info("delete Stamp:{0}", systemSettingDto.Name);
                    }
                }
            }
            catch (Exception e)
            {
                DeleteAttempts++;
                logger.Error(e.Message,e);
                // DeleteAttempts starts at 1: the first failure makes it 2 and retries, and the
                // second makes it 3 and stops, three tries in all. The counter is never reset, so
                // later calls stop when it reaches 6, 9 and so on.
                if (DeleteAttempts % 3 != 0)
                {
                    DeleteAllStamp();
                }
            }
        }

        private void InsertStamp(long stamp)
        {
            logger.Info("insert run once Stamp :{0}", stamp);
            // Name stores the ticks so that a waiting instance can tell how old the stamp is.
            SystemOptionStubService.Create(new SystemSettingDto()
                                               {
                                                   Id = GuidKey,
                                                   Type = SystemSettingType.RunOnceDto,
                                                   Name = stamp.ToString()
                                               });
        }
    }
}

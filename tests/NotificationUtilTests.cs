/*
 * Tests the static helpers of NotificationUtil directly, without a service client. It covers the
 * send rule for each report level, receiver parsing, module naming from a job category and finding
 * profiles that share a notification.
 */
using System.Collections.Generic;
using System.Linq;
using RalmeNo.ControlPanel.API.Service.Notification;
using RalmeNo.GCommon.Contract.Server.Common;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object;
using Xunit;

namespace ControlPanel.Tests
{
    public class NotificationUtilTests
    {
        [Fact]
        public void CheckSendRuleSendsForTheJobStatesEachReportLevelNames()
        {
            var expected = new Dictionary<ReportLevel, int[]>
            {
                { ReportLevel.None, new int[0] },
                { ReportLevel.DetailAndSummary, new[] { 0, 1, 2, 3, 4, 5, 6, 7 } },
                { ReportLevel.DetailSuccessOnly, new[] { 2 } },
                { ReportLevel.DetailFailureOnly, new[] { 3 } },
                { ReportLevel.DetailWarnings, new[] { 4, 6, 7 } },
                { ReportLevel.SummarySuccessAndFailure, new[] { 2, 3 } },
                { ReportLevel.SummarySuccessAndWarnings, new[] { 2, 4, 6, 7 } },
                { ReportLevel.SummaryWarningAndFailure, new[] { 3, 4, 6, 7 } }
            };
            foreach (KeyValuePair<ReportLevel, int[]> level in expected)
            {
                // Evaluates job states 0 to 7 for the level and compares, in order, the states for
                // which a mail would be sent. None sends for no state and DetailAndSummary for all
                // eight.
                int[] sent = Enumerable.Range(0, 8).Where(state => NotificationUtil.CheckSendRule(state, level.Key)).ToArray();
                Assert.Equal(level.Value, sent);
            }
        }

        [Fact]
        public void GetReceiversSplitsTrimsAndDropsDuplicatesAcrossUserSettings()
        {
            var users = new List<UserSetting>
            {
                new UserSetting { Receivers = " a@x.org ; b@x.org;;a@x.org " },
                new UserSetting { Receivers = "b@x.org; c@x.org" },
                new UserSetting { Receivers = null }
            };

            // Receivers are split on ';' and trimmed. Empty entries and null strings are skipped,
            // and duplicates across all settings are dropped, keeping first-seen order.
            Assert.Equal(new[] { "a@x.org", "b@x.org", "c@x.org" }, NotificationUtil.GetReceivers(users));
            // The string overload gives an empty result when only separators and spaces remain.
            Assert.Empty(NotificationUtil.GetReceivers(" ; "));
        }

        [Fact]
        public void GenerateModuleNameNamesTheModuleOfTheJobCategory()
        {
            // Starts the host before the lookups. Categories with no module name, and a null job,
            // give an empty string.
            TestHost.Start();

            Assert.Equal("Granular Backup", NotificationUtil.GenerateModuleName(new BaseJobDto { Category = (int)PlanCategory.GranularBackup }));
            Assert.Equal("Vault", NotificationUtil.GenerateModuleName(new BaseJobDto { Category = (int)PlanCategory.VMRestore }));
            Assert.Equal(string.Empty, NotificationUtil.GenerateModuleName(new BaseJobDto { Category = (int)PlanCategory.LogManager }));
            Assert.Equal(string.Empty, NotificationUtil.GenerateModuleName(null));
        }

        [Fact]
        public void GetSameProfileFindsTheOtherProfilesWithTheSameNotification()
        {
            ProfileDto[] profiles = { NotificationTests.Profile("a", ProfileType.Global, false), NotificationTests.Profile("b", ProfileType.Global, false, " sum@x.org "), NotificationTests.Profile("c", ProfileType.Global, false, "c@x.org") };
            ProfileDto profile = profiles[0], same = profiles[1];
            same.Id = "b";

            // b matches a despite the spaces around its receiver, while c differs. The profile
            // overload leaves out the profile passed in, but the content overload returns every
            // match, a included.
            Assert.Equal(new[] { same }, NotificationUtil.GetSameProfile(profile, profiles));
            Assert.Equal(new[] { profile, same }, NotificationUtil.GetSameProfile((NotificationDto)profile.Content, profiles));
        }
    }
}

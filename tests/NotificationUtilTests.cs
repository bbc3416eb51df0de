using System.Collections.Generic;
using System.Linq;
using RalmeNo.ControlPanel.API.Service.Notification;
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

            Assert.Equal(new[] { "a@x.org", "b@x.org", "c@x.org" }, NotificationUtil.GetReceivers(users));
            Assert.Empty(NotificationUtil.GetReceivers(" ; "));
        }
    }
}

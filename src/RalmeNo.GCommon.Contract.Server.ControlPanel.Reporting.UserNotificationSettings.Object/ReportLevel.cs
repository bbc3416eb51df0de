/*
 * Report detail levels, numbered implicitly from None 0 to SummaryWarningAndFailure 7; inserting a
 * member shifts every later value.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Reporting.UserNotificationSettings.Object
{
    public enum ReportLevel
    {
        None,
        DetailAndSummary,
        DetailSuccessOnly,
        DetailFailureOnly,
        DetailWarnings,
        SummarySuccessAndFailure,
        SummarySuccessAndWarnings,
        SummaryWarningAndFailure
    }
}

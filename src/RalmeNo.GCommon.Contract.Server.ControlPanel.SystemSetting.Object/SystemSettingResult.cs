/*
 * Outcome values, numbered implicitly from Success 0 through SaveFail 3.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object
{
    public enum SystemSettingResult
    {
        Success,
        Failure,
        Fail,
        SaveFail
    }
}

/*
 * On or off switch, implicitly Enable 0 and Disable 1.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object
{
    public enum SettingStatus
    {
        Enable,
        Disable
    }
}

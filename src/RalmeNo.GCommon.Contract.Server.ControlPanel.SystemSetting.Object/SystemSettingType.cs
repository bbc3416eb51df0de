/*
 * Setting kinds stored in SystemSettingDto.Type, numbered implicitly 0 to 4.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object
{
    public enum SystemSettingType
    {
        BasicSetting,
        LogManager,
        Prune_Job_Settings,
        RunOnceDto,
        RunOnceDetailDto
    }
}

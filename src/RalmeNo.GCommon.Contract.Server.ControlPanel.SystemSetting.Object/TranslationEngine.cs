/*
 * Translation engine choice, implicitly None 0, Google 1 and Microsoft 2.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object
{
    public enum TranslationEngine
    {
        None,
        Google,
        Microsoft
    }
}

/*
 * Configuration outcomes, implicitly Success 0, SaveFail 1 and TimeOut 2.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public enum ServiceDtoConfigResult
    {
        Success,
        SaveFail,
        TimeOut
    }
}

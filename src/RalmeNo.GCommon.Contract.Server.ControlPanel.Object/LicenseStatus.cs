/*
 * License state, with implicit values Unlicensed 0 and Licensed 1.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public enum LicenseStatus
    {
        Unlicensed,
        Licensed
    }
}

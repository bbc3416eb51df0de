/*
 * Farm roles, with implicit values Main 0 and Member 1.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public enum FarmRoles
    {
        Main,
        Member
    }
}

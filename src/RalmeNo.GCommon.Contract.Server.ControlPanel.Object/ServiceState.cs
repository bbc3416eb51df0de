/*
 * Install state, with implicit values Installed 0 and Online 1.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public enum ServiceState
    {
        Installed,
        Online
    }
}

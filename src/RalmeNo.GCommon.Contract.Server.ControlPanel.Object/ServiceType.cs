/*
 * Service kinds, numbered implicitly from ControlService 0 through Agent 3.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.Object
{
    public enum ServiceType
    {
        ControlService,
        MediaService,
        WebService,
        Agent
    }
}

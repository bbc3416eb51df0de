namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemProfile
{
    public class SystemProfileDto
    {
    }
}

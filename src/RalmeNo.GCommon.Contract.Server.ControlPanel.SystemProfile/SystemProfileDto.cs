/*
 * System profile id and name, with IsOldRecord held as an int.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemProfile
{
    public class SystemProfileDto
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public int IsOldRecord { get; set; }
    }
}

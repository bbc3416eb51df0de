/*
 * Holds two integer log settings, read by GetSystemSettings and written by Save.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object
{
    public class LogManagerDto
    {
        public int TotalLog { get; set; }
        public int PerSizeLog { get; set; }
    }
}

/*
 * Logo image bytes with their height and width.
 */
namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object
{
    public class LogoImage
    {
        public byte[] ImageData { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
    }
}

/*
 * Places an image using width, height, left and top as doubles, with a source URL and left and
 * right text.
 */
namespace RalmeNo.GCommon.Contract.Server.Common.Notification.Object
{
    public class ImageDto
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public double Left { get; set; }

        public double Top { get; set; }

        public string SourceUrl { get; set; }

        public string LeftText { get; set; }

        public string RightText { get; set; }
    }
}

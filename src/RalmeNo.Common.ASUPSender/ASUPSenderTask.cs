/*
 * Declares an empty public class with no fields, properties or methods.
 */
namespace RalmeNo.Common.ASUPSender
{
    public class ASUPSenderTask
    {
    }
}

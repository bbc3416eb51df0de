/*
 * Log level enum whose only member is Critical.
 */
namespace RalmeNo.GCommon
{
    public enum AveLogLevel
    {
        Critical
    }
}

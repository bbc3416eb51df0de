/*
 * Event source tags that AveLogger.Log formats into its lines.
 */
namespace RalmeNo.GCommon.Utility.I18N
{
    public enum EventSources
    {
        ControlPanel
    }
}

/*
 * Defines two values by order: ControlService is 0, MediaService is 1.
 */
namespace RalmeNo.GCommon.Utility.I18N.ContextValues.Service
{
    public enum ServiceType
    {
        ControlService,
        MediaService
    }
}

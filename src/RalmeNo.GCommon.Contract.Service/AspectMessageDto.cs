/*
 * Carries the ServiceDto that is handed to IServiceAspect.Notify.
 */
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.Service
{
    public class AspectMessageDto
    {
        public ServiceDto Service { get; set; }
    }
}

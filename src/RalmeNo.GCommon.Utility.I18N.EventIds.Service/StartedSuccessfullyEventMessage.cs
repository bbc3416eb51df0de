/*
 * Event payload for a started service. The constructor fixes EventId at 1000, and ToString formats
 * ServiceType into The service X started successfully.
 */
using RalmeNo.GCommon.Utility.I18N.ContextValues.Service;

namespace RalmeNo.GCommon.Utility.I18N.EventIds.Service
{
    public class StartedSuccessfullyEventMessage
    {
        public StartedSuccessfullyEventMessage(ServiceType serviceType)
        {
            ServiceType = serviceType;
            EventId = 1000;
        }

        public ServiceType ServiceType { get; private set; }

        public int EventId { get; private set; }

        public override string ToString()
        {
            return string.Format("The service {0} started successfully.", ServiceType);
        }
    }
}

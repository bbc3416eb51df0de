/*
 * Declares a WCF contract whose one operation reconfigures a service from its ServiceDto and
 * reports the outcome.
 */
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.GCommon.Contract.Server.Service
{
    [ServiceContract]
    public interface IServiceController
    {
        [OperationContract]
        ServiceControllerResult ReConfigureService(ServiceDto service);
    }
}

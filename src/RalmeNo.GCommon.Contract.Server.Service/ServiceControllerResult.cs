/*
 * Outcome of IServiceController.ReConfigureService, either succeeded or failed.
 */
namespace RalmeNo.GCommon.Contract.Server.Service
{
    public enum ServiceControllerResult
    {
        OperationSucceed,
        OperationFailed
    }
}

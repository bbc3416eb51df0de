/*
 * WCF contract with a single operation that receives a LogConfig and answers with a bool.
 */
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager
{
    [ServiceContract]
    public interface ILogManagerDispatcher
    {
        [OperationContract]
        bool ChangeFileOptions(LogConfig config);
    }
}

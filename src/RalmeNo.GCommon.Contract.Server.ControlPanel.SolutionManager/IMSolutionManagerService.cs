/*
 * WCF contract that checks whether named solutions are deployed to a web application. The target
 * is located either by farm id or by agent id.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SolutionManager
{
    [ServiceContract]
    public interface IMSolutionManagerService
    {
        [OperationContract]
        bool IsWebAppSolutionDeployed(string webAppId, string farmId, List<string> solutionNames);

        [OperationContract]
        bool IsWebAppSolutionDeployedByAgentId(string webAppId, string agentId, List<string> solutionNames);
    }
}

/*
 * Asks about solution deployment on a web application, identified together with a farm id in one
 * method and an agent id in the other.
 */
using System.Collections.Generic;

namespace RalmeNo.ControlPanel.Service.SolutionManager
{
    public interface ISolutionManagerStubService
    {
        bool IsWebAppSolutionDeployed(string webAppId, string farmId, List<string> solutionNames);

        bool IsWebAppSolutionDeployedByAgentId(string webAppId, string agentId, List<string> solutionNames);
    }
}

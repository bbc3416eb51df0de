/*
 * Answers whether named solutions are deployed to a web application by passing each query
 * unchanged to SolutionManagerStubService. The farm is identified either directly or through an
 * agent ID.
 */
using RalmeNo.ControlPanel.Service.SolutionManager;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SolutionManager;
using System.Collections.Generic;

namespace RalmeNo.ControlPanel.API.Service.SolutionManager
{
    class SolutionManagerService : IMSolutionManagerService
    {
        /// <summary>
        /// Must be set before either method is called, since both forward to it.
        /// </summary>
        public ISolutionManagerStubService SolutionManagerStubService { get; set; }
        #region IMSolutionManagerService

        public bool IsWebAppSolutionDeployed(string webAppId, string farmId, List<string> solutionNames)
        {
            return SolutionManagerStubService.IsWebAppSolutionDeployed(webAppId, farmId, solutionNames);
        }

        public bool IsWebAppSolutionDeployedByAgentId(string webAppId, string agentId, List<string> solutionNames)
        {
            return SolutionManagerStubService.IsWebAppSolutionDeployedByAgentId(webAppId, agentId, solutionNames);
        }

        #endregion
    }
}

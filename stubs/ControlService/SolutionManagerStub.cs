// Stand-in for the Control Service's solution manager: the solutions deployed on the web applications of a farm
// (SolutionManagerStub.Deployment records, see ControlServiceRecords).
using System.Collections.Generic;
using System.Linq;
using RalmeNo.ControlPanel.Service.SolutionManager;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;

namespace RalmeNo.ControlService.Stub
{
    public class SolutionManagerStub : ISolutionManagerStubService
    {
        private readonly ControlServiceRecords records;

        public SolutionManagerStub(ControlServiceRecords records)
        {
            this.records = records;
        }

        public class Deployment
        {
            public string FarmId { get; set; }

            public string WebAppId { get; set; }

            public string Name { get; set; }
        }

        public bool IsWebAppSolutionDeployed(string webAppId, string farmId, List<string> solutionNames)
        {
            return solutionNames.All(name => records.Find<Deployment>(d => d.FarmId == farmId && d.WebAppId == webAppId && d.Name == name).Any());
        }

        public bool IsWebAppSolutionDeployedByAgentId(string webAppId, string agentId, List<string> solutionNames)
        {
            ServiceDto agent = records.First<ServiceDto>(a => a.Id == agentId);
            return agent != null && IsWebAppSolutionDeployed(webAppId, agent.FarmId, solutionNames);
        }
    }
}

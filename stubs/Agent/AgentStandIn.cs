// Stand-in for an agent machine: a WCF service on 127.0.0.1 at the addresses AgentUtil opens
// (http://127.0.0.1:PORT/{contract}); it records what it is sent and answers from it. IDataPreparation has no
// operation, and WCF hosts no contract without one: LogManagerService only opens a channel for it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Description;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager;
using RalmeNo.GCommon.Contract.Server.ControlPanel.LogManager.Object;
using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
using RalmeNo.GCommon.Contract.Server.Service;

namespace RalmeNo.Agent.Stub
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class AgentStandIn : IServiceController, ILogManagerDispatcher, IDisposable
    {
        private ServiceHost host;

        public int Port { get; private set; }

        public List<ServiceDto> Configurations { get; } = new List<ServiceDto>();

        public List<LogConfig> LogConfigs { get; } = new List<LogConfig>();

        public static AgentStandIn Start(int port)
        {
            var agent = new AgentStandIn { Port = port };
            string address = "http://127.0.0.1:" + port + "/";
            agent.host = new ServiceHost(agent, new Uri(address));
            agent.host.Description.Behaviors.Add(new ServiceMetadataBehavior { HttpGetEnabled = true });
            foreach (Type contract in typeof(AgentStandIn).GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false)))
            {
                agent.host.AddServiceEndpoint(contract, new BasicHttpBinding(), contract.Name);
            }
            agent.host.Open();
            new WebClient().DownloadString(address + "?wsdl");
            return agent;
        }

        public ServiceControllerResult ReConfigureService(ServiceDto service)
        {
            lock (Configurations)
            {
                Configurations.Add(service);
            }
            return service.Port > 0 ? ServiceControllerResult.OperationSucceed : ServiceControllerResult.OperationFailed;
        }

        public bool ChangeFileOptions(LogConfig config)
        {
            lock (LogConfigs)
            {
                LogConfigs.Add(config);
            }
            return true;
        }

        public void Dispose()
        {
            host.Abort();
        }
    }
}

using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using RalmeNo.ControlPanel.Host;
using RalmeNo.ControlService.Stub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ControlPanel.Tests
{
    /// <summary>
    /// The program built as its start builds it, on records that each test brings, with its SOAP endpoints open on
    /// 127.0.0.1. Opening endpoints is slow under Mono, so all tests share one started program.
    /// </summary>
    internal static class TestHost
    {
        private static ControlPanelHost host;

        public static ControlServiceRecords Records { get; private set; }

        public static string BaseAddress { get; private set; }

        /// <summary>
        /// The started program, its records emptied for the calling test.
        /// </summary>
        public static ControlPanelHost Start()
        {
            if (host == null)
            {
                Records = new ControlServiceRecords();
                host = ControlPanelHost.Build(Records);
                host.Initialize();
                BaseAddress = "http://127.0.0.1:" + FreePort() + "/ControlPanel/";
                host.Open(BaseAddress);
            }
            Records.Remove<object>(r => true);
            return host;
        }

        public static T Client<T>(string serviceName)
        {
            Start();
            return new ChannelFactory<T>(ControlPanelHost.CreateBinding(), new EndpointAddress(BaseAddress + serviceName)).CreateChannel();
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}

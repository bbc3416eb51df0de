using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using RalmeNo.Common;
using RalmeNo.Common.AveLicense.Interfaces;
using RalmeNo.ControlPanel.Host;
using RalmeNo.ControlService.Stub;
using RalmeNo.GCommon.Contract.AveLicense;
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
            // Only the first call builds and opens the host; this static state has no locking,
            // which the assembly's disabled test parallelization allows.
            if (host == null)
            {
                Records = new ControlServiceRecords();
                host = ControlPanelHost.Build(Records);
                host.Initialize();
                BaseAddress = "http://127.0.0.1:" + FreePort() + "/ControlPanel/";
                host.Open(BaseAddress);
            }
            // The host outlives each test, so every record is removed here and each test brings
            // its own.
            Records.Remove<object>(r => true);
            return host;
        }

        public static T Client<T>(string serviceName)
        {
            Start();
            // Uses the host's own binding so client and endpoint agree.
            return new ChannelFactory<T>(ControlPanelHost.CreateBinding(), new EndpointAddress(BaseAddress + serviceName)).CreateChannel();
        }

        /// <summary>
        /// Runs the action with the program's licence controller answering another build-in product type.
        /// </summary>
        public static void WithProductType(ProductType productType, Action action)
        {
            const string name = "RalmeNo.Common.AveLicense.Impls.AveLicenseController";
            // The current controller is kept so the finally block can register it again for later
            // tests.
            object controller = AvePlatformModuleAndServiceManager.ResolveInstance(name);
            AvePlatformModuleAndServiceManager.Register(name, new FixedProductType(productType));
            try
            {
                action();
            }
            finally
            {
                AvePlatformModuleAndServiceManager.Register(name, controller);
            }
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free port; the listener is stopped so the host can
            // bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    internal class FixedProductType : ILicenseController
    {
        private readonly ProductType productType;

        public FixedProductType(ProductType productType)
        {
            this.productType = productType;
        }

        public ProductType GetBuildInProductType()
        {
            return productType;
        }
    }
}

/*
 * Checks that the shared started program answers a SOAP settings call with en-US, DocAve and a
 * 205-wide logo when no records are stored, and serves WSDL for AgentService at the same base
 * address.
 */
using System.Net;
using RalmeNo.GCommon.Contract.AveLicense;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using Xunit;

namespace ControlPanel.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartedProgramServesEachServiceOverSoap()
        {
            // Start empties the shared records, so nothing stored shapes the settings read next.
            TestHost.Start();

            SystemSettingContent settings = TestHost.Client<ISystemOptionService>("SystemOptionService").GetSystemSettings();

            Assert.Equal("en-US", settings.DisplayLanguage.Culture);
            Assert.Equal(ProductType.DocAve, settings.ProductType);
            Assert.Equal(205, settings.LogoImage.Width);
            Assert.Contains("wsdl:definitions", new WebClient().DownloadString(TestHost.BaseAddress + "AgentService?wsdl"));
        }
    }
}

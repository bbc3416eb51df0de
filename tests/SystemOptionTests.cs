/*
 * Checks the system option service over SOAP against settings, languages, translations, time zones
 * and user confirmations in the shared records. The host runs in this process, so the tests also
 * read the statics it fills. Every test shares one host, so any test that changes a static, the
 * licence controller, an environment variable or the culture undoes it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using RalmeNo.Common.AveLicense.Interfaces;
using RalmeNo.ControlPanel.API.I18N;
using RalmeNo.ControlPanel.API.Service.SystemOption;
using RalmeNo.ControlPanel.API.Service.Utility;
using RalmeNo.GCommon.Contract.AveLicense;
using RalmeNo.GCommon.Contract.Server.Base.Object;
using RalmeNo.GCommon.Contract.Server.Common.TimeZone;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using RalmeNo.GCommon.Contract.Server.Login;
using RalmeNo.GCommon.Utility;
using RalmeNo.GCommon.Utility.I18N;
using Xunit;

namespace ControlPanel.Tests
{
    public class SystemOptionTests
    {
        [Fact]
        public void GetSystemSettingsAnswersTheStoredSettingWithUsableLanguagesOnly()
        {
            ISystemOptionService client = TestHost.Client<ISystemOptionService>("SystemOptionService");
            // Start runs again to reach the server-side service object, and empties the records
            // while none have been added yet.
            var service = (SystemOptionService)TestHost.Start().Get<ISystemOptionService>();
            TestHost.Records.Add(new LanguageDto { Culture = "ja-JP" });
            TestHost.Records.Add(new LanguageDto { Culture = "fr-FR" });
            StoreBasicSetting(new SystemSettingContent { DateFormat = "dd.MM.yyyy", DisplayLanguage = new LanguageDto { Culture = "de-DE" }, AdjustLanguage = new LanguageDto { Culture = "fr-FR" } });

            SystemSettingContent settings = client.GetSystemSettings();

            Assert.Equal("dd.MM.yyyy", settings.DateFormat);
            // The date format is kept, but display language de-DE is not a stored language, so it
            // falls back to en-US, while stored fr-FR is kept.
            Assert.Equal("en-US", settings.DisplayLanguage.Culture);
            Assert.Equal("fr-FR", settings.AdjustLanguage.Culture);
            // Under the default product, ja-JP is left out and en-US follows the stored usable
            // language.
            Assert.Equal(new[] { "fr-FR", "en-US" }, client.GetAllUsableLanguages().Select(l => l.Culture));
            ILicenseController licenseController = service.LicenseController;
            try
            {
                // Swapping the controller on the server-side object changes the client's next
                // answer, so the host serves calls with this same instance, and finally puts the
                // original back.
                service.LicenseController = new FixedProductType(ProductType.OnPremise);
                Assert.Equal(new[] { "ja-JP", "fr-FR", "en-US" }, client.GetAllUsableLanguages().Select(l => l.Culture));
            }
            finally
            {
                service.LicenseController = licenseController;
            }
        }

        [Fact]
        public void CultureComesFromTheCallersCulturesOrTheStoredLanguages()
        {
            ISystemOptionService client = TestHost.Client<ISystemOptionService>("SystemOptionService");
            TestHost.Records.Add(new LanguageDto { Culture = "fr-FR" });
            var content = new SystemSettingContent { UseBrowserLanguage = true, DisplayLanguage = new LanguageDto { Culture = "de-DE" }, AdjustLanguage = new LanguageDto { Culture = "it-IT" } };
            StoreBasicSetting(content);
            try
            {
                // The scope makes the HTTP header set below travel with this channel's calls.
                using (new OperationContextScope((IContextChannel)client))
                {
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = new HttpRequestMessageProperty { Headers = { { "Accept-Language", "es-ES,fr-FR;q=0.8" } } };

                    // es-ES comes first but is not stored, so fr-FR, the next stored culture, is
                    // chosen, and the call also sets I18NUtility.curCulture in this process.
                    Assert.Equal("fr-FR", client.GetLanguageCulture().Culture);
                    Assert.Equal("fr-FR", I18NUtility.curCulture);
                    TestHost.Records.Remove<LanguageDto>(l => true);
                    // With no stored languages left, the browser choice finds nothing and adjust
                    // language it-IT is answered.
                    Assert.Equal("it-IT", client.GetUserCultureSetting(content));
                    content.UseBrowserLanguage = false;
                    // With browser language off, display language de-DE is answered even though it
                    // is not stored.
                    Assert.Equal("de-DE", client.GetUserCultureSetting(content));
                }
            }
            finally
            {
                I18NUtility.curCulture = null;
            }
        }

        [Fact]
        public void WrittenTranslationsAreWhatI18NEntityAnswersInThatCulture()
        {
            ISystemOptionService client = TestHost.Client<ISystemOptionService>("SystemOptionService");
            var hello = new I18NMessageDto { Key = "Hello {0}" };
            hello.SetI18NMessage("fr-FR", "Bonjour {0}");
            var zone = new I18NMessageDto { Key = "Zone" };
            zone.SetI18NMessage("fr-FR", "Fuseau");

            // The written Zone has no French text, while the local zone holds Fuseau.
            client.UpdateI18NResource(new List<I18NMessageDto> { hello, new I18NMessageDto { Key = "Zone" } }, "fr-FR");
            try
            {
                // Once fr-FR is loaded, the argument fills the French text, and a key with no
                // translation answers itself.
                client.GenerateI18NData(null, "fr-FR");
                Assert.Equal("Bonjour Ann", I18NEntity.Get(I18NEntity.ModuleKey, "Hello {0}", "Ann"));
                Assert.Equal("Zone", I18NEntity.Get(I18NEntity.ModuleKey, "Zone"));
                // SetI18NResource adds Fuseau to the loaded French data in process, without going
                // through the service.
                I18NEntity.SetI18NResource(zone, "fr-FR");
                Assert.Equal("Fuseau", I18NEntity.Get(I18NEntity.ModuleKey, "Zone"));
                client.GenerateI18NData(null, "en-US");
                Assert.Equal("Hello Ann", I18NEntity.Get(I18NEntity.ModuleKey, "Hello {0}", "Ann"));
            }
            finally
            {
                I18NUtility.curCulture = null;
            }
        }

        [Fact]
        public void TimeZonesCarryTheRulesOfTheSystemsZonesAndFormatsComeFromTheSettings()
        {
            ISystemOptionService client = TestHost.Client<ISystemOptionService>("SystemOptionService");
            ITimeInfoInitializer initializer = TestHost.Start().Get<ITimeInfoInitializer>();
            StoreBasicSetting(new SystemSettingContent { DateFormat = "dd.MM.yyyy", TimeFormat = "HH:mm", DisplayLanguage = new LanguageDto(), AdjustLanguage = new LanguageDto() });
            // the system's zones have IANA ids here: give it one zone under its Windows id, as a Windows machine has
            string zoneDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // Berlin's rule file is copied under the Windows id, and zone.tab lists that id in its
            // tab-separated country, coordinates and zone columns.
            File.Copy("/usr/share/zoneinfo/Europe/Berlin", Path.Combine(zoneDirectory, "W. Europe Standard Time"));
            File.WriteAllText(Path.Combine(zoneDirectory, "zone.tab"), "DE\t+5230+01322\tW. Europe Standard Time\n");
            // TZDIR points the runtime at this directory, and clearing the cache makes
            // TimeZoneInfo read it again.
            Environment.SetEnvironmentVariable("TZDIR", zoneDirectory);
            TimeZoneInfo.ClearCachedData();
            try
            {
                // The answer carries the stored date pattern and the static zone list, and
                // InitTimeInfo fills the statics of TimeFormatUtil.
                TimeSettingDto timeSetting = client.InitTimeSetting();
                initializer.InitTimeInfo();

                Assert.Equal("dd.MM.yyyy", timeSetting.DatePattern);
                Assert.Equal(TimeInfoInitializer.GetAllStaticTimeZones().Select(z => z.Id), timeSetting.TimeZones.Select(z => z.Id));
                AveTimeZone berlin = timeSetting.TimeZones.Single(z => z.Id == "W. Europe Standard Time");
                Assert.Equal(TimeZoneInfo.FindSystemTimeZoneById("W. Europe Standard Time").GetAdjustmentRules().Select(r => r.DateStart), berlin.AdjustmentRules.Select(r => r.DateStart));
                Assert.NotEmpty(berlin.AdjustmentRules);
                // Tokyo Standard Time is in the static list but not in this directory, so it has
                // no rules.
                Assert.Null(timeSetting.TimeZones.Single(z => z.Id == "Tokyo Standard Time").AdjustmentRules);
                Assert.Equal("HH:mm", TimeFormatUtil.TIMEPATTERN);
                Assert.NotNull(TimeFormatUtil.GetTimeZoneById("W. Europe Standard Time").AdjustmentRules);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZDIR", null);
                TimeZoneInfo.ClearCachedData();
                Directory.Delete(zoneDirectory, true);
                // Records are emptied before InitTimeInfo runs again, so TimeFormatUtil no longer
                // holds this test's HH:mm and Berlin rules.
                TestHost.Records.Remove<object>(r => true);
                initializer.InitTimeInfo();
            }
        }

        [Fact]
        public void UserConfirmationIsTheStoredOneOrTheDefaultUntilWarningsAreReset()
        {
            ISystemOptionService client = TestHost.Client<ISystemOptionService>("SystemOptionService");
            var confirm = new UserConfirmDto { ConfirmData = new Dictionary<ConfirmType, List<ConfirmModule>> { { ConfirmType.Read, new List<ConfirmModule> { new ConfirmModule() } } } };
            TestHost.Records.Add(new UserConfigurationDto { Id = "1", Name = "ann", Type = ConfigurationType.UserConfirm, Configuration = SerializerHelper.SerializeByDataContractSerializer(confirm) });
            TestHost.Records.Add(new UserConfigurationDto { Id = "2", Name = "bob", Type = ConfigurationType.UserConfirm, Configuration = SerializerHelper.SerializeByDataContractSerializer(confirm) });

            Assert.Single(client.LoadUserConfirmByUserName("ann").ConfirmData[ConfirmType.Read]);
            // carl has no stored record, so the default with 6 confirm types is answered.
            Assert.Equal(6, client.LoadUserConfirmByUserName("carl").ConfirmData.Count);
            // The reset deletes only ann's record, after which ann gets the default with an empty
            // Read list.
            Assert.Equal(SystemSettingResult.Success, client.ResetWarningByUser("ann"));
            Assert.Equal("bob", TestHost.Records.All<UserConfigurationDto>().Single().Name);
            Assert.Empty(client.LoadUserConfirmByUserName("ann").ConfirmData[ConfirmType.Read]);
        }

        private static void StoreBasicSetting(SystemSettingContent content)
        {
            TestHost.Records.Add(new SystemSettingDto { Id = "basic", Name = SystemSettingType.BasicSetting.ToString(), Type = SystemSettingType.BasicSetting, Content = content });
        }
    }
}

/*
 * Holds the basic system settings: date, time and locale formats, and the logo. It also carries
 * the adjust and display languages, a browser-language switch, the NetApp status, the product type
 * and the translation engine. SystemSettingDto lists it as a known Content type.
 */
using RalmeNo.GCommon.Contract.AveLicense;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object
{
    public class SystemSettingContent
    {
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
        public string Locale { get; set; }
        public LogoImage LogoImage { get; set; }
        public LanguageDto AdjustLanguage { get; set; }
        public LanguageDto DisplayLanguage { get; set; }
        public bool UseBrowserLanguage { get; set; }
        public SettingStatus NetAppStatus { get; set; }
        public ProductType ProductType { get; set; }
        public TranslationEngine TranslationEngine { get; set; }
    }
}

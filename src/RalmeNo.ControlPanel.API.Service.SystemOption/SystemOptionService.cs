/*
 * Loads the control panel's basic system settings from the system-option stub service and fills
 * them out with a logo, checked languages and the licensed product type, or builds defaults when
 * no usable record is stored. The built-in product type from LicenseController shapes several
 * results: NetAppStatus, whether ja-JP is offered, and the fallback culture. Culture resolution
 * combines the stored settings, the logged-on user's browser cultures and the usable-language
 * list, then writes the outcome into the process-wide I18NUtility.curCulture. Time settings are
 * pushed into static TimeFormatUtil fields, per-user confirmation records are read or deleted
 * through the user configuration stub, and translated messages for a culture can be written to a
 * culture-specific resource file.
 */
namespace RalmeNo.ControlPanel.API.Service.SystemOption
{
    using RalmeNo.GCommon;
    using RalmeNo.GCommon.Contract.Server.Common;
    using RalmeNo.GCommon.Contract.Server.Common.TimeZone;
    using RalmeNo.GCommon.Contract.Server.ControlPanel.Object;
    using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;
    using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
    using RalmeNo.GCommon.Contract.Server.Login;
    using RalmeNo.GCommon.Utility.I18N;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Resources;
    using RalmeNo.GCommon.Utility;
    using Common;
    using NVelocity;
    using Common.Util;
    using RalmeNo.Common.Configuration;
    using Resource.I18N;
    using RalmeNo.ControlPanel.Contract;
    using RalmeNo.ControlPanel.API.Service.Notification;
    using Common.AveLicense.Interfaces;
    using RalmeNo.GCommon.Contract.AveLicense;
    using RalmeNo.GCommon.Contract.Server.Base.Object;

    /// <summary>
    /// Implements ISystemOptionService. All dependencies are settable properties, so each must be
    /// assigned before any method that uses it is called.
    /// </summary>
    class SystemOptionService : ISystemOptionService
    {
        private static AveLogger logger = AveLogger.GetInstance(typeof(SystemOptionService));

        /// <summary>
        /// Display name paired with the en-US culture in every fallback LanguageDto built below.
        /// </summary>
        private const string DefaultDisplayLanguage = "English";

        public static string I18NFILEPATH = Path.Combine(WebUtil.GetInstallPath(), "I18N");

        /// <summary>
        /// Backing field for I18NMode. GetLanguageCulture reads it to decide whether cached
        /// messages are attached to the returned culture.
        /// </summary>
        private I18NMode _i18NMode;

        /// <summary>
        /// Source of per-user UserConfirm configuration records, read by LoadUserConfirmByUserName
        /// and deleted by ResetWarningByUser.
        /// </summary>
        public IUserConfigurationStubService UserConfigurationDao { get; set; }

        /// <summary>
        /// Supplies the full time zone list in InitTimeSetting.
        /// </summary>
        public ITimeInfoInitializer TimeInfoInitializer { get; set; }

        public static string XmlResPath = Path.Combine(WebUtil.GetInstallPath(), @"Config\LanguageTranslationConfig\ControlLanguageTranslation.config");

        /// <summary>
        /// Asked for the built-in product type by every method that depends on licensing: settings,
        /// usable languages and the default culture.
        /// </summary>
        public ILicenseController LicenseController { get; set; }

        public ISystemOptionStubService SystemOptionStubService { get; set; }
        public I18NMode I18NMode
        {
            get { return this._i18NMode; }
            set { this._i18NMode = value; }
        }

        /// <summary>
        /// Uses the stored BasicSetting record only when its Content is a SystemSettingContent.
        /// Otherwise a freshly built default is returned, so callers never receive null from either
        /// branch.
        /// </summary>
        public SystemSettingContent GetSystemSettings()
        {
            SystemSettingDto systemSettingDto = SystemOptionStubService.GetByTypeAndName<SystemSettingContent>(SystemSettingType.BasicSetting, SystemSettingType.BasicSetting.ToString());
            if (systemSettingDto != null && systemSettingDto.Content is SystemSettingContent)
            {
                SystemSettingContent systemSettingContent = systemSettingDto.Content as SystemSettingContent;

                var licenseType = LicenseController.GetBuildInProductType();

                // BinaryData holds the stored logo bytes. When it is null or empty, the default
                // logo file is used, and the result carries the image's pixel size.
                systemSettingContent.LogoImage = this.GenerateLogoImageDto(systemSettingDto.BinaryData);

                // The usable list always contains en-US, so the en-US fallbacks below are
                // themselves usable.
                List<LanguageDto> usableLanguages = this.GetAllUsableLanguages();

                // The comparison ignores case, so a stored "EN-us" counts as usable. A stored
                // language that is no longer offered, such as ja-JP on a non-OnPremise product, is
                // replaced with English.
                if (!usableLanguages.Exists(l => string.Equals(l.Culture, systemSettingContent.AdjustLanguage.Culture, StringComparison.OrdinalIgnoreCase)))
                {
                    systemSettingContent.AdjustLanguage = new LanguageDto() { Culture = "en-US", LanguageName = DefaultDisplayLanguage };
                }
                if (!usableLanguages.Exists(l => string.Equals(l.Culture, systemSettingContent.DisplayLanguage.Culture, StringComparison.OrdinalIgnoreCase)))
                {
                    systemSettingContent.DisplayLanguage = new LanguageDto() { Culture = "en-US", LanguageName = DefaultDisplayLanguage };
                }

                // Cloud products always report NetAppStatus as enabled, whatever was stored. Other
                // product types keep the stored value.
                if (licenseType == ProductType.Office365 || licenseType == ProductType.Azure)
                {
                    systemSettingContent.NetAppStatus = SettingStatus.Enable; // use fixed value
                }
                systemSettingContent.ProductType = licenseType;
                logger.Info("get system setting, ProductType = {0}, NetAppStatus = {1}, TranslationEngine = {2}, TimeFormat = {3}, DateFormat = {4} ", systemSettingContent.ProductType, systemSettingContent.NetAppStatus, systemSettingContent.TranslationEngine, systemSettingContent.TimeFormat, systemSettingContent.DateFormat);
                return systemSettingContent;
            }
            else
            {
                return GetDefaultSystemSetting();
            }
        }

        /// <summary>
        /// Null or empty input is replaced by the default logo file's bytes. The bytes are decoded
        /// with a Bitmap only to read Height and Width, and the same byte array, not a re-encoded
        /// one, goes into ImageData.
        /// </summary>
        private LogoImage GenerateLogoImageDto(byte[] logoImage)
        {
            if (logoImage == null || logoImage.Length < 1)
            {
                logoImage = GetDefaultLogoImage();
            }
            // The bitmap is disposed when the using block ends. The returned dto keeps only the
            // byte array and two integers.
            using (Bitmap image = new Bitmap(new MemoryStream(logoImage)))
            {
                LogoImage logoImageDto = new LogoImage() { ImageData = logoImage, Height = image.Height, Width = image.Width };
                return logoImageDto;
            }
        }

        /// <summary>
        /// Fallback when no usable record exists: en-US for both the display and adjust languages,
        /// no translation engine, the AveDateTimeUtility default formats, and the default logo.
        /// </summary>
        private SystemSettingContent GetDefaultSystemSetting()
        {
            SystemSettingContent systemSettingContent = new SystemSettingContent();
            systemSettingContent.DisplayLanguage = new LanguageDto() { Culture = "en-US", LanguageName = DefaultDisplayLanguage };
            systemSettingContent.AdjustLanguage = new LanguageDto() { Culture = "en-US", LanguageName = DefaultDisplayLanguage };
            systemSettingContent.TranslationEngine = TranslationEngine.None;
            systemSettingContent.Locale = "English(United States)";
            systemSettingContent.TimeFormat = AveDateTimeUtility.TIMETYPE_FOR_SYSTEMOPTION001;
            systemSettingContent.DateFormat = AveDateTimeUtility.DATETYPE_FOR_SYSTEMOPTION001;
            systemSettingContent.LogoImage = this.GenerateLogoImageDto(null);
            systemSettingContent.ProductType = LicenseController.GetBuildInProductType();
            // Unlike GetSystemSettings, OnPremise explicitly gets Disable here. Any other product
            // type leaves NetAppStatus at its default enum value.
            if (systemSettingContent.ProductType == ProductType.Office365 || systemSettingContent.ProductType == ProductType.Azure)
            {
                systemSettingContent.NetAppStatus = SettingStatus.Enable;
            }
            else if (systemSettingContent.ProductType == ProductType.OnPremise)
            {
                systemSettingContent.NetAppStatus = SettingStatus.Disable;
            }
            logger.Info("get default system setting, ProductType = {0}, NetAppStatus = {1}, TranslationEngine = {2}, TimeFormat = {3}, DateFormat = {4} ", systemSettingContent.ProductType, systemSettingContent.NetAppStatus, systemSettingContent.TranslationEngine, systemSettingContent.TimeFormat, systemSettingContent.DateFormat);
            return systemSettingContent;
        }

        /// <summary>
        /// Returns the stored bytes as they are, without decoding them. The default file is used
        /// only when the record is missing or its BinaryData is null or empty.
        /// </summary>
        public byte[] GetLogoImage()
        {
            SystemSettingDto systemSettingDto = SystemOptionStubService.GetByTypeAndName<SystemSettingContent>(SystemSettingType.BasicSetting, SystemSettingType.BasicSetting.ToString());
            if (systemSettingDto != null && systemSettingDto.BinaryData != null && systemSettingDto.BinaryData.Length > 0)
            {
                return systemSettingDto.BinaryData;
            }
            else
            {
                return GetDefaultLogoImage();
            }
        }

        /// <summary>
        /// Reads the whole file at NotificationUtil.EmailLogoPath. Any failure, such as a missing
        /// file or a denied read, is logged and turned into a null return instead of an exception.
        /// </summary>
        public byte[] GetDefaultLogoImage()
        {
            byte[] defaultLogo;
            try
            {
                using (FileStream logoFile = new FileStream(NotificationUtil.EmailLogoPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    defaultLogo = new byte[logoFile.Length];
                    logoFile.Read(defaultLogo, 0, defaultLogo.Length);
                    return defaultLogo;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ControlPanelResource.SystemSettingService_read_default_image_error, ex);
            }
            return null;
        }

        /// <summary>
        /// Builds from GetSystemSettings, so the defaults apply when nothing is stored. Both the
        /// local and the system time zone ids are set to the server's local zone.
        /// </summary>
        public TimeSettingDto InitTimeSetting()
        {
            SystemSettingContent systemSettingContent = GetSystemSettings();
            TimeSettingDto timeSetting = new TimeSettingDto()
            {
                DatePattern = systemSettingContent.DateFormat,
                TimePattern = systemSettingContent.TimeFormat,
                Location = systemSettingContent.Locale,
                LocalTimeZoneId = System.TimeZoneInfo.Local.Id,
                SystemTimeZoneId = System.TimeZoneInfo.Local.Id
            };
            List<AveTimeZone> timeList = this.TimeInfoInitializer.GetAllTimeZone();
            timeSetting.TimeZones = timeList;
            // These are static fields. The values are shared across the process and are
            // overwritten on each call.
            TimeFormatUtil.ALLTIMEZONES = timeSetting.TimeZones;
            TimeFormatUtil.SYSTEMTIMEZONE = TimeFormatUtil.GetTimeZoneById(timeSetting.SystemTimeZoneId);
            TimeFormatUtil.DATEPATTERN = timeSetting.DatePattern;
            TimeFormatUtil.TIMEPATTERN = timeSetting.TimePattern;
            return timeSetting;
        }

        /// <summary>
        /// Starts from the stub's list. Non-OnPremise products lose ja-JP, and en-US is appended if
        /// absent. For example, on Azure [en-US, ja-JP, de-DE] becomes [en-US, de-DE], and [fr-FR]
        /// becomes [fr-FR, en-US]. Culture matching here is exact and case-sensitive.
        /// </summary>
        public List<LanguageDto> GetAllUsableLanguages()
        {
            List<LanguageDto> languageDtos = new List<LanguageDto>();
            var licenseType = this.LicenseController.GetBuildInProductType();
            try
            {
                languageDtos = SystemOptionStubService.GetAllUsableLanguages();
                if (licenseType != ProductType.OnPremise)
                {
                    if (languageDtos.Exists(l => l.Culture == "ja-JP"))
                        languageDtos.RemoveAll(l => l.Culture == "ja-JP");
                }

                if (!languageDtos.Exists(l => l.Culture == "en-US"))
                {
                    languageDtos.Add(new LanguageDto() { Culture = "en-US", LanguageName = DefaultDisplayLanguage });
                }
                return languageDtos;
            }
            catch (Exception ex)
            {
                logger.Error(ControlPanelResource.SystemSettingService_has_error_in_get_all_usable_languages, ex);
                return languageDtos;
            }
        }

        private string GetLanguageNameByCulture(TranslationEngine engine, string culture)
        {
            try
            {
                switch (engine)
                {
                    case TranslationEngine.None:
                    case TranslationEngine.Google:
                        return Constants.GoogleLanguagePathMapping[culture];

                    case TranslationEngine.Microsoft:
                        return Constants.BingLanguagePathMapping[culture];
                }
            }
            catch (Exception ex)
            {
                logger.Error(string.Format(ControlPanelResource.SystemSettingService_parse_language_error_TranslationEngine_culture, engine, culture), ex);
            }

            return Constants.GoogleLanguagePathMapping["en-US"];
        }

        private List<SubJobDto> GetAllLanguageSubJobs(bool isFinishState = false)
        {
            List<BaseJobDto> jobs = SystemOptionStubService.GetJobsByPlanCategory(PlanCategory.Language);
            List<SubJobDto> list = new List<SubJobDto>();
            foreach (BaseJobDto job in jobs)
            {
                IList<SubJobDto> subJobs = SystemOptionStubService.GetAllSubJobsByParentJobID(job.Id);
                if (subJobs == null || subJobs.Count == 0)
                {
                    try
                    {
                        SystemOptionStubService.DeleteJob(job.Id);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message, ex);
                    }
                    continue;
                }
                if (isFinishState)
                {
                    list.AddRange(subJobs.Where(s => s.State == (int)JobState.Finish));
                }
                else
                {
                    list.AddRange(subJobs);
                }
            }
            foreach (SubJobDto dto in list)
            {
                SystemOptionStubService.LoadJobContext(dto);
            }
            return list;
        }

        /// <summary>
        /// Resolves the culture from the stored settings, or from null content when no record
        /// exists. In non-MUI mode it attaches the cached messages for that culture, records the
        /// mode, and sets the global current culture.
        /// </summary>
        public LanguageDto GetLanguageCulture()
        {
            LanguageDto dto = new LanguageDto();
            var licenseType = LicenseController.GetBuildInProductType();
            try
            {
                SystemSettingDto setting = SystemOptionStubService.GetByTypeAndName<SystemSettingContent>(SystemSettingType.BasicSetting, SystemSettingType.BasicSetting.ToString());
                if (setting != null && setting.Content is SystemSettingContent)
                {
                    SystemSettingContent content = setting.Content as SystemSettingContent;
                    dto.Culture = this.GetUserCultureSetting(content);
                }
                else
                {
                    dto.Culture = this.GetUserCultureSetting(null);
                }
                // In MUI mode MessageDtos is left unset and only the culture and mode are
                // returned.
                if (this.I18NMode != I18NMode.MUI)
                {
                    if (I18NUtility.GetResourceByCulture(dto.Culture) != null)
                    {
                        dto.MessageDtos = I18NUtility.GetResourceByCulture(dto.Culture).I18NMessageDic.Values.ToList();
                    }
                    else
                    {
                        logger.Warn("resource cache is null");
                    }
                }
                dto.I18NMode = this.I18NMode;
                // Side effect: every later I18NUtility lookup in the process sees this culture.
                I18NUtility.curCulture = dto.Culture;
                return dto;
            }
            catch (Exception e)
            {
                // On any exception the culture falls back to the product's first default language.
                // MessageDtos and I18NMode stay unset, and curCulture is not changed.
                logger.Error(e.Message, e);
                dto.Culture = Constants.GetDefaultLanguage(licenseType)[0];
                return dto;
            }
        }

        /// <summary>
        /// Precedence runs as follows. Null content gives the product default. UseBrowserLanguage
        /// takes the first browser culture in the user's order that is usable, and otherwise falls
        /// back to AdjustLanguage. Without UseBrowserLanguage, DisplayLanguage is used. For
        /// example, browser [fr-FR, de-DE] with usable [en-US, de-DE] yields de-DE.
        /// </summary>
        public string GetUserCultureSetting(SystemSettingContent content)
        {
            var licenseType = LicenseController.GetBuildInProductType();
            string culture = Constants.GetDefaultLanguage(licenseType)[0];
            if (content != null)
            {
                if (content.UseBrowserLanguage)
                {
                    List<string> currentUserCultures = WebUtil.LogOnUserCultures;
                    List<LanguageDto> usableLanguages = this.GetAllUsableLanguages();
                    // Matching is exact and case-sensitive. If no browser culture is usable, the
                    // loop is skipped and AdjustLanguage is used.
                    if (usableLanguages.Exists(c => currentUserCultures.Contains(c.Culture)))
                    {
                        foreach (string item in currentUserCultures)
                        {
                            if (usableLanguages.Exists(l => l.Culture == item))
                            {
                                culture = usableLanguages.Find(l => l.Culture == item).Culture;
                                break;
                            }
                        }
                    }
                    else
                    {
                        culture = content.AdjustLanguage.Culture;
                    }
                }
                else
                {
                    culture = content.DisplayLanguage.Culture;
                }
            }
            // A null or empty culture from the stored settings is replaced with the product
            // default.
            if (string.IsNullOrEmpty(culture))
            {
                culture = Constants.GetDefaultLanguage(licenseType)[0];
            }
            return culture;
        }

        /// <summary>
        /// Fetches the UserConfirm records for the user and takes the first whose Name equals
        /// userName. Its Configuration is deserialized with DataContractSerializer. A missing
        /// record, empty configuration or any exception, including a deserialization error, gives
        /// the default dto.
        /// </summary>
        public UserConfirmDto LoadUserConfirmByUserName(string userName)
        {
            try
            {
                logger.Info(string.Format(ControlPanelResource.SystemSettingService_load_user_confirm_by_user_name_username, userName ?? ""));
                UserConfigurationDto dto = this.UserConfigurationDao.GetByTypeAndUserName(ConfigurationType.UserConfirm, userName).Find(a => a.Name == userName);
                if ((dto != null) && !string.IsNullOrEmpty(dto.Configuration))
                {
                    UserConfirmDto confirmDto = SerializerHelper.DeserializeByDataContractSerializer<UserConfirmDto>(dto.Configuration);
                    return confirmDto;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ControlPanelResource.SystemSettingService_error_to_get_confirm_data, ex);
            }
            logger.Debug(ControlPanelResource.SystemSettingService_return_default_user_confirm);
            return this.GetDefaultUserConfirmDto();
        }

        /// <summary>
        /// The default holds one empty list for each of the six ConfirmType keys, so a lookup by
        /// any of these keys finds a list.
        /// </summary>
        private UserConfirmDto GetDefaultUserConfirmDto()
        {
            UserConfirmDto dto = new UserConfirmDto();
            Dictionary<ConfirmType, List<ConfirmModule>> confirmData = new Dictionary<ConfirmType, List<ConfirmModule>> {
       { ConfirmType.Administrator, new List<ConfirmModule>(0) },
       { ConfirmType.Read, new List<ConfirmModule>(0) },
       { ConfirmType.ReadWriteContent, new List<ConfirmModule>(0) },
       { ConfirmType.ReadWriteSecurity, new List<ConfirmModule>(0) },
       { ConfirmType.ReadWriteSecuritySecurity, new List<ConfirmModule>(0) },
       { ConfirmType.ReadWriteSecurityStatistics, new List<ConfirmModule>(0) }
      };
            dto.ConfirmData = confirmData;
            return dto;
        }

        /// <summary>
        /// Deletes every UserConfirm record whose Name equals userName, after which
        /// LoadUserConfirmByUserName returns the default. Zero matches still give Success. A
        /// failure partway through returns Failure, but deletions already made remain.
        /// </summary>
        public SystemSettingResult ResetWarningByUser(string userName)
        {
            List<UserConfigurationDto> dtos;
            try
            {
                dtos = UserConfigurationDao.GetByType(ConfigurationType.UserConfirm).FindAll(a => a.Name == userName);
                foreach (UserConfigurationDto dto in dtos)
                {
                    UserConfigurationDao.Delete(dto.Id);
                    logger.Debug(ControlPanelResource.SystemSettingService_delete_user_setting_successfully, userName);
                }
                return SystemSettingResult.Success;
            }
            catch (Exception e)
            {
                logger.Error(e.Message, e);
                return SystemSettingResult.Failure;
            }
        }

        /// <summary>
        /// GetLanguageCulture also sets the global current culture before the stub reloads messages
        /// for that culture.
        /// </summary>
        public void InitI18NMessage()
        {
            LanguageDto languageDto = this.GetLanguageCulture();
            SystemOptionStubService.ReloadI18NMessage(languageDto.Culture);
        }

        /// <summary>
        /// For Query. Just need I18NMessageDto.Key and spedic culture. because the dto may be change by user.
        /// </summary>
        /// <param name="messageDtos">dto just has Key,and Text. </param>
        /// <param name="culture">spedic culture</param>
        public void UpdateI18NResource(List<I18NMessageDto> messageDtos, string culture)
        {
            // Null or empty input writes nothing and leaves any existing resource file untouched.
            if (messageDtos == null || messageDtos.Count == 0)
            {
                return;
            }

            // The full culture goes into the file name, for example "de-DE" gives
            // ControlLanguageTranslation.de-DE.config. English cultures give an empty path.
            string resFilePath = GetFileNameByCulture(culture);
            // The resx is written to a temp file first and copied over the target only after the
            // writer is disposed and the content is complete.
            string tempFile = Path.GetTempFileName();

            logger.Info("begin update resource, count = {0}",messageDtos.Count);

            try
            {
                using (var stream = new StreamWriter(tempFile, false, Encoding.UTF8))
                {
                    using (ResXResourceWriter resXResourceWriter = new ResXResourceWriter(stream))
                    {
                        foreach (I18NMessageDto messageDto in messageDtos)
                        {
                            // Each entry uses the message Key as its name and the text chosen by
                            // GetI18NMessage for the requested culture.
                            ResXDataNode dataNode = new ResXDataNode(messageDto.Key, messageDto.GetI18NMessage(culture));
                            resXResourceWriter.AddResource(dataNode);
                        }
                    }
                }

                File.Copy(tempFile, resFilePath, true);

                logger.Info("update resource successfully, count = {0}", messageDtos.Count);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                // The error is logged and rethrown so callers see the failure. The finally block
                // still removes the temp file.
                throw;
            }
            finally
            {
                try
                {
                    // A failed temp-file delete is only logged, so it does not replace the outcome
                    // of the copy.
                    File.Delete(tempFile);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Only a non-empty culture changes the global current culture. A null or empty one leaves
        /// it unchanged.
        /// </summary>
        public void GenerateI18NData(SystemSettingDto setting, string culture)
        {
            try
            {
                if (!string.IsNullOrEmpty(culture))
                {
                    logger.Info("set system culture to [{0}]", culture);
                    I18NUtility.curCulture = culture;
                }
            }
            catch (Exception e)
            {
                logger.Error(ControlPanelResource.SystemSettingServiceWrite_i18n, e);
                throw;
            }
        }

        /// <summary>
        /// Takes the language part before the first hyphen. Empty input and any English culture
        /// (en, en-US or en-GB, in any case) return an empty string. Every other culture is
        /// formatted in whole, so "zh-CN" gives ...ControlLanguageTranslation.zh-CN.config.
        /// </summary>
        private string GetFileNameByCulture(string culture)
        {
            // The {0} placeholder is filled by string.Format with the full culture below.
            string fileName = Path.Combine(WebUtil.GetInstallPath(), @"Config\LanguageTranslationConfig\ControlLanguageTranslation.{0}.config");
            string resFilePath = string.Empty;
            if (string.IsNullOrEmpty(culture))
            {
                return resFilePath;
            }
            string lang = culture;
            int index = lang.IndexOf("-", StringComparison.OrdinalIgnoreCase);
            if (index != -1)
            {
                lang = culture.Substring(0, index);
            }
            switch (lang.ToLower())
            {
                case "en":
                    break;

                default:
                    resFilePath = string.Format(fileName, culture);
                    break;
            }

            return resFilePath;
        }

        public List<I18NMessageDto> GetAllI18NMessageDtoByModule(string module)
        {
            return null;
        }
    }
}

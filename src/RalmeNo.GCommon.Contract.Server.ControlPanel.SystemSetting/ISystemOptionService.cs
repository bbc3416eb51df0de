/*
 * WCF contract for system options. It reads the basic settings and the current or default logo
 * bytes, initializes time settings, and lists usable languages and the current culture. It also
 * works out a user's culture from settings, loads a user's confirmation record, resets a user's
 * warning, and initializes, updates, generates and lists I18N messages.
 */
using System.Collections.Generic;
using System.ServiceModel;
using RalmeNo.GCommon.Contract.Server.Common.TimeZone;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting.Object;
using RalmeNo.GCommon.Contract.Server.Login;
using RalmeNo.GCommon.Utility.I18N;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting
{
    [ServiceContract]
    public interface ISystemOptionService
    {
        [OperationContract]
        SystemSettingContent GetSystemSettings();

        [OperationContract]
        byte[] GetLogoImage();

        [OperationContract]
        byte[] GetDefaultLogoImage();

        [OperationContract]
        TimeSettingDto InitTimeSetting();

        [OperationContract]
        List<LanguageDto> GetAllUsableLanguages();

        [OperationContract]
        LanguageDto GetLanguageCulture();

        [OperationContract]
        string GetUserCultureSetting(SystemSettingContent content);

        [OperationContract]
        UserConfirmDto LoadUserConfirmByUserName(string userName);

        [OperationContract]
        SystemSettingResult ResetWarningByUser(string userName);

        [OperationContract]
        void InitI18NMessage();

        [OperationContract]
        void UpdateI18NResource(List<I18NMessageDto> messageDtos, string culture);

        /// <summary>
        /// GenerateI18NData takes a whole SystemSettingDto with a culture, while UpdateI18NResource
        /// takes message DTOs directly.
        /// </summary>
        [OperationContract]
        void GenerateI18NData(SystemSettingDto setting, string culture);

        [OperationContract]
        List<I18NMessageDto> GetAllI18NMessageDtoByModule(string module);
    }
}

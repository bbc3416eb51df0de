/*
 * Supplies localized strings for the ControlPanel.API module. The static constructor runs once,
 * before the class is first used: it resolves the system option service by name and loads the
 * module's resources from this assembly. The Get overloads then look up text by module and English
 * key, optionally formatting it with the given args.
 */
using System;
using RalmeNo.GCommon.Utility.I18N;
using RalmeNo.Common.Util;
using RalmeNo.GCommon.Contract.Server.Common;
using System.Reflection;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;
using RalmeNo.Common;

namespace RalmeNo.ControlPanel.API.I18N
{
    public class I18NEntity : I18NUtility
    {
        public const string ModuleKey = "ControlPanel.API";

        static I18NEntity()
        {
            ISystemOptionService systemOptionService = AvePlatformModuleAndServiceManager.ResolveInstance("RalmeNo.ControlPanel.API.Service.SystemOption.SystemOptionService") as ISystemOptionService;
            LoadResourceManager(systemOptionService, ModuleKey, System.Reflection.Assembly.GetExecutingAssembly());
        }

        internal static void SetI18NResource(I18NMessageDto item, string culture)
        {
            // The update is skipped unless item, culture and a loaded message dictionary are all
            // present, and then only the given culture of an existing message is overwritten.
            if (item != null && !String.IsNullOrEmpty(culture) && I18NUtility.ResourceMgr != null && I18NUtility.ResourceMgr.I18NMessageDic != null)
            {
                I18NMessageDto message = I18NUtility.ResourceMgr.I18NMessageDic[item.Key];
                if (message != null)
                {
                    message.SetI18NMessage(culture, item.GetI18NMessage(culture));
                }
            }
        }

        public static string Get(string module, string english)
        {
            return I18NUtility.BaseGet(module, english);
        }

        public static string Get(string module, string english, params Object[] args)
        {
            return I18NUtility.BaseGet(module, english, args);
        }
    }
}

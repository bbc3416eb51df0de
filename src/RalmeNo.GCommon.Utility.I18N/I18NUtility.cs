using System;
using System.Reflection;
using RalmeNo.GCommon.Contract.Server.ControlPanel.SystemSetting;

namespace RalmeNo.GCommon.Utility.I18N
{
    public class I18NUtility
    {
        public static string curCulture;

        public static I18NResource ResourceMgr { get; set; }

        public static void LoadResourceManager(ISystemOptionService systemOptionService, string module, Assembly assembly)
        {
            throw new NotImplementedException("issue 5");
        }

        public static I18NResource GetResourceByCulture(string culture)
        {
            throw new NotImplementedException("issue 5");
        }

        public static string BaseGet(string module, string english)
        {
            throw new NotImplementedException("issue 5");
        }

        public static string BaseGet(string module, string english, params object[] args)
        {
            throw new NotImplementedException("issue 5");
        }
    }
}

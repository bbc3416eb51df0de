using System.Configuration;

namespace RalmeNo.Common.Util
{
    public static class AppSettings
    {
        public static string GetIfExist(string key)
        {
            if (key == null)
            {
                return null;
            }
            return ConfigurationManager.AppSettings[key];
        }
    }
}

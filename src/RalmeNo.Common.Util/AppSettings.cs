using System.Collections.Specialized;
using System.Configuration;

namespace RalmeNo.Common.Util
{
    public static class AppSettings
    {
        // read once: under Mono, hosting the WCF services swaps the configuration system for one without the program's settings
        private static readonly NameValueCollection Settings = new NameValueCollection(ConfigurationManager.AppSettings);

        public static string GetIfExist(string key)
        {
            if (key == null)
            {
                return null;
            }
            return Settings[key];
        }
    }
}

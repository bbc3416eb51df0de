using System.Collections.Specialized;
using System.Configuration;

namespace RalmeNo.Common.Util
{
    public static class AppSettings
    {
        // Mono's WCF swaps in System.Web's configuration on the first request it serves: keep the settings read before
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

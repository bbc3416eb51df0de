/*
 * Reports facts about the current caller and host. During a WCF call, the caller's name and
 * accepted cultures come from the security and operation contexts; otherwise they come from the
 * process and thread. The install and temp paths build on the InstallPath setting, and host lookup
 * goes through DNS.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

namespace RalmeNo.Common.Util
{
    public static class WebUtil
    {
        public static string LogOnUserId
        {
            get
            {
                ServiceSecurityContext securityContext = ServiceSecurityContext.Current;
                // Outside a WCF call, or when the caller's identity has no name, the process's
                // user name is returned.
                if (securityContext != null && securityContext.PrimaryIdentity != null && !string.IsNullOrEmpty(securityContext.PrimaryIdentity.Name))
                {
                    return securityContext.PrimaryIdentity.Name;
                }
                return Environment.UserName;
            }
        }

        public static string LogOnUserName
        {
            // Always the same value as LogOnUserId; no separate display name is looked up.
            get { return LogOnUserId; }
        }

        public static List<string> LogOnUserCultures
        {
            get
            {
                List<string> cultures = new List<string>();
                OperationContext context = OperationContext.Current;
                if (context != null && context.IncomingMessageProperties != null)
                {
                    object property;
                    if (context.IncomingMessageProperties.TryGetValue(HttpRequestMessageProperty.Name, out property))
                    {
                        HttpRequestMessageProperty request = property as HttpRequestMessageProperty;
                        string header = request != null ? request.Headers["Accept-Language"] : null;
                        if (!string.IsNullOrEmpty(header))
                        {
                            // Keeps the header's order and drops q weights instead of sorting by
                            // them: "fr-CH, fr;q=0.9, en;q=0.8" gives fr-CH, fr, en.
                            foreach (string part in header.Split(','))
                            {
                                string culture = part;
                                int index = culture.IndexOf(';');
                                if (index >= 0)
                                {
                                    culture = culture.Substring(0, index);
                                }
                                culture = culture.Trim();
                                if (culture.Length > 0)
                                {
                                    cultures.Add(culture);
                                }
                            }
                        }
                    }
                }
                if (cultures.Count == 0)
                {
                    // The list is never empty: without a usable header, the thread's current
                    // culture name is the only entry.
                    cultures.Add(Thread.CurrentThread.CurrentCulture.Name);
                }
                return cultures;
            }
        }

        public static string GetInstallPath()
        {
            string installPath = AppSettings.GetIfExist("InstallPath");
            // An empty setting counts as absent, and the application's base directory is used.
            if (string.IsNullOrEmpty(installPath))
            {
                installPath = AppDomain.CurrentDomain.BaseDirectory;
            }
            return installPath;
        }

        public static string GetTempPath()
        {
            // Install path C:\App gives C:\App\temp\ on Windows; the trailing separator lets a
            // file name be appended directly.
            return Path.Combine(GetInstallPath(), "temp") + Path.DirectorySeparatorChar;
        }

        public static bool CanFindMachine(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                return false;
            }
            // Any lookup failure, such as an unknown host, gives false instead of an exception.
            try
            {
                IPAddress[] addresses = Dns.GetHostAddresses(address);
                return addresses != null && addresses.Length > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

/*
 * Reads the proxy host, port, user and password from the Proxy section of Proxy.Config.txt through
 * the helper manager's ConfigManager, with empty text as each default. The parameterless
 * constructor reads nothing, so every value stays null and IsInitialized stays false.
 */
using System.Net;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO
{
    public class ProxySettings
    {
        public string ProxyDnsIp { get; set; }
        public string ProxyPort { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }
        public bool IsInitialized { get; set; }

        public ProxySettings()
        {
        }

        public ProxySettings(IHelperManager helperManager)
        {
            initialize(helperManager);
        }

        protected void initialize(IHelperManager helperManager)
        {
            var fileManager = helperManager.FileManager;
            var iniPath = @".\Proxy.Config.txt";
            ProxyDnsIp = helperManager.ConfigManager.GetProfileValue("Proxy", "ProxyDnsIp", string.Empty, iniPath);
            ProxyPort = helperManager.ConfigManager.GetProfileValue("Proxy", "ProxyPort", string.Empty, iniPath);
            ProxyUser = helperManager.ConfigManager.GetProfileValue("Proxy", "ProxyUser", string.Empty, iniPath);
            ProxyPassword = helperManager.ConfigManager.GetProfileValue("Proxy", "ProxyPwd", string.Empty, iniPath);
            // Only the host sets this flag; a port or user without a host still leaves it false.
            IsInitialized = !string.IsNullOrEmpty(ProxyDnsIp);
        }

        public string GetFullProxyIp()
        {
            // Joins host and port when a port is set, so proxy1 and 8080 give proxy1:8080. Without
            // a port it returns the host alone, even if the host is empty.
            if (string.IsNullOrEmpty(ProxyPort))
            {
                return ProxyDnsIp;
            }

            return $"{ProxyDnsIp}:{ProxyPort}";
        }

        public NetworkCredential GetProxyCredentials() => new NetworkCredential(ProxyUser, ProxyPassword);
    }
}

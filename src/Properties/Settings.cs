/*
 * exposes six read-only string settings through one shared instance. Each getter reads the
 * ApplicationSettingsBase indexer under its own property name, so a renamed property must keep
 * that key in step. Values not set in the config fall back to the DefaultSettingValue attributes.
 */
using System.Configuration;

namespace BelnoVio.Properties
{
    /// <summary>
    /// the addresses of the service's pages. The defaults point at this machine; the host program sets the real
    /// ones in the applicationSettings/BelnoVio.Properties.Settings section of its own .config file.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads from several threads go through a
        /// synchronized wrapper.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// application-scoped settings have no setter here and cannot be saved per user, so they
        /// change only through the config file.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://localhost/firewall")]
        public string firewallLink
        {
            get { return (string)this["firewallLink"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://localhost/help")]
        public string helpUri
        {
            get { return (string)this["helpUri"]; }
        }

        /// <summary>
        /// the default ends in an empty strategyId= parameter, so appending an id completes it, as
        /// in ...?strategyId=3.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://localhost/subscribe?strategyId=")]
        public string versionPageUri
        {
            get { return (string)this["versionPageUri"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://localhost/download")]
        public string DownloadPlatformUri
        {
            get { return (string)this["DownloadPlatformUri"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://localhost/subscriptions")]
        public string manageSubUri
        {
            get { return (string)this["manageSubUri"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://localhost/")]
        public string homePageUri
        {
            get { return (string)this["homePageUri"]; }
        }
    }
}

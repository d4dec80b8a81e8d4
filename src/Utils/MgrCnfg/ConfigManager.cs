using System.Configuration;

namespace IXVEVO.Vision.Utils.MgrCnfg
{
    /// <summary>
    /// Reads the running program's configuration.
    /// </summary>
    public static class ConfigManager
    {
        /// <summary>Gets an app setting of the running program.</summary>
        /// <param name="key">The key.</param>
        /// <returns>The value, or null when the key is not set.</returns>
        public static string GetAppSettings(string key)
        {
            string retVal = ConfigurationManager.AppSettings[key];
            return (retVal);
        }
    }
}

// Stand-in for Sage.Configuration.RegistryHelper (Sage's own, unpublished support library):
// only the members that Sage.Parser calls, written from its callers. It reads the real
// registry through Microsoft.Win32 (under Mono, a registry kept under the user's home).
namespace Sage.Configuration
{
    using Microsoft.Win32;

    /// <summary>
    /// Reads the values of one registry key.
    /// </summary>
    public class RegistryHelper
    {
        /// <summary>
        /// Initializes a new instance of the RegistryHelper class.
        /// </summary>
        /// <param name="hive">The hive that holds the key</param>
        /// <param name="subKey">The path of the key under the hive</param>
        public RegistryHelper(RegistryHive hive, string subKey)
        {
            m_hive = hive;
            m_subKey = subKey;
        }

        /// <summary>
        /// Returns the value held under the name in the key, or null when the key or the value is absent.
        /// </summary>
        /// <param name="valueName">The name of the value</param>
        public object GetKeyValue(string valueName)
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(m_hive, RegistryView.Default).OpenSubKey(m_subKey))
            {
                return (key == null) ? null : key.GetValue(valueName);
            }
        }

        private RegistryHive m_hive;
        private string m_subKey;
    }
}

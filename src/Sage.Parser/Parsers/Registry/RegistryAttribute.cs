using Sage.Configuration;

namespace Sage.Parser.Parsers.Registry
{
    using System.Diagnostics.CodeAnalysis;
    using Microsoft.Win32;

    /// <summary>
    /// Used to decorate properties, methods or fields with metadata to describe a associated name and value in the registry. 
    /// </summary>
    public class RegistryAttribute : ParseValueAttribute
    {

        /// <summary>
        /// Initializes a new instance of the RegistryAttribute class.
        /// </summary>
        /// <param name="hive">location in the registry to start.</param>
        /// <param name="relativePath">location to the key.</param>
        /// <param name="valueName">name of the value held in the key.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        public RegistryAttribute(RegistryHive hive, string relativePath, string valueName) : base(null)
        {
            // The base name is null, so discovery names the parameter after the decorated member.
            // Supplied values are stored under that name.
            m_registryHive = hive;
            m_relativePath = relativePath;
            m_valueName = valueName;
        }

        /// <summary>
        /// Gets the registry hive. 
        /// </summary>
        public RegistryHive Hive
        {
            get { return m_registryHive; }
        }

        /// <summary>
        /// Gets the registry path.
        /// </summary>
        public string SubKey
        {
            // Path of the key relative to Hive.
            get { return m_relativePath; }
        }

        /// <summary>
        /// Gets the name of the value held in the key.
        /// </summary>
        public string ValueName
        {
            // Name of the value read from that key.
            get { return m_valueName; }
        }

        private RegistryHive m_registryHive = RegistryHive.LocalMachine;
        private string m_relativePath;
        private string m_valueName;
    }
}

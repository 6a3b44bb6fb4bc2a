namespace Sage.Parser.Parsers.Registry
{
    using Microsoft.Win32;
    using Sage.Configuration;

    /// <summary>
    /// Process parseable objects decorated with a registry attribute.
    /// </summary>
    public class RegistryParser : CoreParser
    {
        /// <summary>
        /// Initializes a new instance of the RegistryParser class.
        /// </summary>
        public RegistryParser()
        {
        }

        /// <summary>
        /// Initializes a new instance of the RegistryParser class.
        /// </summary>
        /// <param name="owner">The object instance hosting the parseable metadata.</param>
        public RegistryParser(object owner) : base(owner)
        {
        }

        /// <summary>
        /// Overrides the ParseInputs routine to parse and extract argument names and values.
        /// </summary>
        protected override void ParseInputs()
        {
            // Iterate over the discovered args searching for those decorated with a registry attribute
            foreach (ParseableBaseObj parseableBaseObj in this.DiscoveredArgs)
            {
                // Members with other attribute types are discovered too but are skipped here, so
                // they never get a value from this parser.
                if (parseableBaseObj.AssociatedAttribute is RegistryAttribute)
                {
                    // This code will reference the registry attributes
                    // and this we can retrieve the value associated with the attribute.
                    setRegistryValue(parseableBaseObj, (RegistryAttribute)parseableBaseObj.AssociatedAttribute);
                }
            }
        }

        /// <summary>
        /// Callback method to extract the value from registry hive.
        /// </summary>
        /// <param name="parseableBaseObj">parseable object to parse</param>
        /// <param name="registryAttribute">type used to describe the location of the value.</param>
        private void setRegistryValue(ParseableBaseObj parseableBaseObj, RegistryAttribute registryAttribute)
        {
            // Carefully bring back any value that might be associated with the path/key/hive/name value
            RegistryHelper regKey = new RegistryHelper(registryAttribute.Hive, registryAttribute.SubKey);
            // A null result leaves the parameter unsupplied; a required member then fails after
            // parsing unless "help" or "?" was supplied.
            object value = regKey.GetKeyValue(registryAttribute.ValueName);
            if (value != null)
            {
                // The registry value is turned into a string and converted back to the member
                // type, so a numeric 1 goes in as "1".
                AddNameValuePairToCollection(registryAttribute.Name, value.ToString());
            }
        }
    }
}

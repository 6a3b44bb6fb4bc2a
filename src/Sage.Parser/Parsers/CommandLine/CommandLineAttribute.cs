namespace Sage.Parser.Parsers.CommandLine
{
    /// <summary>
    /// Decorative (metadata) attribute used to denote various characteristics of a property, field, or method for generation
    /// of help/documentation routines as well as simply to denote the parseable item..
    /// </summary>
    public class CommandLineAttribute : ParseValueAttribute
    {
        /// <summary>
        /// Initializes a new instance of the CommandLineAttribute class.
        /// </summary>
        public CommandLineAttribute() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CommandLineAttribute class.
        /// </summary>
        /// <param name="name">Name assiociated with the metadata item</param>
        public CommandLineAttribute(string name) : base(name)
        {
        }

        /// <summary>
        /// Gets or Sets the Display Name property used for naming / documentation purposes.  This property
        /// is not used when parsing.
        /// </summary>
        public string DisplayName
        {
            // Used only for usage text; when empty, the usage text falls back to the attribute
            // Name.
            get { return m_displayName; }
            set { m_displayName = value; }
        }

        /// <summary>
        /// Gets or Sets the Description property.
        /// </summary>
        public string Description
        {
            // Printed as-is after the option name in usage text; null prints nothing.
            get { return m_description; }
            set { m_description = value; }
        }

        private string m_displayName;
        private string m_description;
    }
}

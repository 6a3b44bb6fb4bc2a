namespace Sage.Parser
{
    /// <summary>
    /// The CommandUsage struct is used to describe a example command line paraemter list.
    /// Example usage lists are provided when the parser detectes a given list of
    /// parameter names - typically "?" or "/help".
    /// </summary>
    public struct CommandUsage
    {
        /// <summary>
        /// Constructor that takes a Description of the command and the command to run and sets the values internal.
        /// </summary>
        /// <param name="description">Description of the command</param>
        /// <param name="command">Command to run</param>
        public CommandUsage(string description, string command)
        {
            // Values are stored as given and either may be null; the window usage text skips any
            // entry whose description is null or empty, command included.
            m_description = description;
            m_command = command;
        }

        /// <summary>
        /// Returns the description of the list of parameters given.
        /// </summary>
        public string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// Returns the list of parameter for which this command description represents.
        /// </summary>
        public string Command
        {
            // Printed after the padded description in the window usage text.
            get { return m_command; }
        }

        private string m_description;
        private string m_command;
    }
}

namespace Sage.Parser
{
    using System;
    using Resources;

    /// <summary>
    /// The basic exception thrown from the parser when one or morew reasons
    /// becomes objectionable.
    /// </summary>
    public class ParseException : Exception
    {
        /// <summary>
        /// Instantiates a new instance of the ParseException class.
        /// </summary>
        /// <param name="status">The status (reason) for the initial exception.</param>
        public ParseException(ParseStatus status) : this(status, null, null)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ParseException class.
        /// </summary>
        /// <param name="status">The status (reason) for the initial exception.</param>
        /// <param name="argName">The name of the offending parameter (if any).</param>
        /// <param name="argValue">The value associated with the parameter.</param>
        public ParseException(ParseStatus status, string argName, string argValue) : this(status, argName, argValue, null)
        {
        }

        /// <summary>
        /// Instantiates a new instance of the ParseException class.
        /// </summary>
        /// <param name="status">The status (reason) for the initial exception.</param>
        /// <param name="argName">The argument name.</param>
        /// <param name="argValue">The argument value associated with the parameter.</param>
        /// <param name="dependency">The parameter (if any) on which to fail later on in chaining.</param>
        public ParseException(ParseStatus status, string argName, string argValue, string dependency) : 
            base(GetExceptionMessage(status, argName, argValue, dependency))
        {
            // The message was already built by the base constructor; these fields only keep the
            // raw inputs.
            m_status = status;
            m_argName = argName;
            m_argValue = argValue;
            m_dependency = dependency;
        }

        /// <summary>
        /// Returns the argument name associtated with the exception...
        /// </summary>
        public string ArgName
        {
            get { return m_argName; }
        }

        /// <summary>
        /// Returns the argument value (raw form) associated with the ArgName property data member.
        /// </summary>
        public string ArgValue
        {
            get { return m_argValue; }
        }

        /// <summary>
        /// Returns the dependency associated with the ArgName property data member.
        /// </summary>
        public string Dependency
        {
            get { return m_dependency;}
        }

        /// <summary>
        /// Returns the status associated with the exception.
        /// </summary>
        public ParseStatus Status
        {
            get { return m_status; }
        }

        /// <summary>
        /// The resource key is the status name. Placeholder {0} takes the parameter name, and {1}
        /// takes either the raw value or the dependency list, depending on the status.
        /// </summary>
        internal static string GetExceptionMessage(ParseStatus status, string argName, string argValue, string dependencyList)
        {
            // First, grab the string that's associated with the exception..
            string msg = Strings.ResourceManager.GetString(status.ToString());
            // Statuses not listed below produce an empty message.
            string finalMessage = "";
            switch (status)
            {
                case ParseStatus.NoParseableContentRegistered :
                    finalMessage = msg;
                    break;

                case ParseStatus.InvalidArgValue:
                case ParseStatus.ValueConversion:
                    // Resource text takes {0} for the name and {1} for the raw value.
                    finalMessage = String.Format(msg, argName, argValue);
                    break;

                case ParseStatus.InvalidArgSyntax:
                case ParseStatus.MissingArgValue:
                case ParseStatus.MissingRequiredParameter:
                case ParseStatus.UnrecognizedParameter:
                case ParseStatus.ValueImproperFormat:
                    finalMessage = String.Format(msg, argName);
                    break;

                case ParseStatus.Dependency:
                    // The list comes from DependencyList, so it is comma-joined, for example
                    // "a,b".
                    finalMessage = String.Format(msg, argName, dependencyList);
                    break;

            }
            return finalMessage;
        }

        private ParseStatus m_status;
        private string m_argName;
        private string m_argValue;
        private string m_dependency;
    }
}

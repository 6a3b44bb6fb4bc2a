namespace Sage.Parser
{
    /// <summary>
    /// Keeps a reference to the object for which it contains the value associated the parseable item (property, field, or method).
    /// </summary>
    internal class ParseableNameValueObj
    {
        /// <summary>
        /// Initializes a new instance of the ParseableNameValueObj class.
        /// </summary>
        /// <param name="parseableObj">The associated parseable object.</param>
        /// <param name="value">The value parsed for the parseable item.</param>
        public ParseableNameValueObj(ParseableBaseObj parseableObj, object value)
        {
            // When built by CoreParser, the value is the converted parse result and is never null.
            m_parseableObj = parseableObj;
            m_value = value;
        }

        /// <summary>
        /// Returns the associated parseable object which maintains a reference to the associated
        /// attribute as well as class type and member builder.
        /// </summary>
        public ParseableBaseObj ParseableObj
        {
            get
            {
                return m_parseableObj;
            }
        }

        /// <summary>
        /// The parsed value associated with this parseable instance.
        /// </summary>
        public object Value
        {
            // The converted value captured at parse time; CoreParser's indexer returns this.
            get
            {
                return m_value;
            }
        }

        private ParseableBaseObj m_parseableObj;
        private object m_value;
    }
}

namespace Sage.Parser
{
    using System.Text;
    using System;
    using Microsoft.Win32;

    /// <summary>
    /// The mehtod and property attribute is used to decorate methods or properties in objects
    /// to denote that they should be considered during the discovery phase prior to parsing.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ParseValueAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the ParseValueAttribute class.
        /// </summary>
        public ParseValueAttribute()
        {
        }

        /// <summary>
        ///  Initializes a new instance of the ParseValueAttribute class.
        /// </summary>
        /// <param name="name">name associated with this item.</param>
        public ParseValueAttribute(string name)
        {
            // The name may be null; discovery then fills in the member name.
            m_propertyFieldName = name;
        }

        /// <summary>
        ///  Gets and sets the name property.
        /// </summary>
        public string Name
        {
            get
            {
                // Matched case-insensitively against input names.
                return m_propertyFieldName;
            }

            set
            {
                m_propertyFieldName = value;
            }
        }


        /// <summary>
        /// Gets and sets the IsRequired property.
        /// </summary>
        public bool IsRequired
        {
            get
            {
                // Enforced after parsing unless "help" or "?" was supplied.
                return m_isRequired;
            }

            set
            {
                m_isRequired = value;
            }
        }


        /// <summary>
        /// Gets and sets the DefaultValue property.
        /// </summary>
        public object DefaultValue
        {
            get
            {
                // Applied through ToString and then converted to the member type, so any value
                // must round-trip through its string form.
                return m_defaultValue;
            }

            set
            {
                m_defaultValue = value;
            }
        }

        /// <summary>
        /// Gets and sets the ConversionType property.
        /// </summary>
        public Type ConversionType
        {
            get
            {
                // typeof(Nullable) means "not set"; discovery replaces it with the member's type.
                return m_conversionType;
            }

            set
            {
                m_conversionType = value;
            }
        }


        /// <summary>
        /// Gets and sets the Dependencies property.
        /// </summary>
        public string[] Dependencies
        {
            get
            {
                // Names of other parameters that must also be supplied whenever this one is.
                return m_dependencies;
            }

            set
            {
                m_dependencies = value;
            }
        }


        /// <summary>
        /// Gets the DependencyList property.
        /// </summary>
        public string DependencyList
        {
            get
            {
                if (Dependencies == null)
                {
                    // Null dependencies give an empty string, never null.
                    return "";
                }

                StringBuilder deplist = new StringBuilder();
                // Joins with commas and no trailing separator, so {"a","b","c"} gives "a,b,c".
                for (int count = 0; count < Dependencies.Length; count++)
                {
                    deplist.Append(Dependencies[count]);
                    if (count + 1 < Dependencies.Length)
                    {
                        deplist.Append(",");
                    }
                }

                return deplist.ToString();
            }
        }

        /// <summary>
        /// Gets and sets the ToUpperCase property.
        /// </summary>
        public bool ToUpperCase
        {
            get
            {
                return m_toUpperCase;
            }

            set
            {
                m_toUpperCase = value;
            }
        }

        /// <summary>
        /// Gets and sets the ToLowerCase property.
        /// </summary>
        public bool ToLowerCase
        {
            get
            {
                return m_toLowerCase;
            }

            set
            {
                m_toLowerCase = value;
            }
        }

        /// <summary>
        /// Gets and sets the IsReadOnly property.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return m_isReadOnly;
            }

            set
            {
                m_isReadOnly = value;
            }
        }

        private string m_propertyFieldName;
        private bool m_isRequired;
        private object m_defaultValue;
        /// <summary>
        /// Sentinel for "unset", tested by CoreParser during discovery.
        /// </summary>
        private Type m_conversionType = typeof(Nullable);
        private string[] m_dependencies;
        private bool m_toUpperCase;
        private bool m_toLowerCase;
        private bool m_isReadOnly;
    }
}

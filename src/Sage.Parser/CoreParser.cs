namespace Sage.Parser
{
    using System;
    using System.Reflection;
    using System.Collections.Generic;
    using Sage.Diagnostics;

    /// <summary>
    /// CoreParser serves as the base class for Arg (command line), Registry, and Environment.
    /// It provides common routines for discovering parseable objects and runtime checks to make
    /// sure that required parameters are fulfilled as well as calling the dervied objects
    /// to parser their various input sources.
    /// </summary>
    public abstract class CoreParser
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        protected CoreParser()
        {
        }

        /// <summary>
        /// Constructor with an owning object - typically the calling subroutine or class.
        /// </summary>
        /// <param name="owner">Owning entity</param>
        protected CoreParser(object owner)
        {
            // Registering here runs member discovery at construction, before Parse is called.
            // Parse fails with NoParseableContentRegistered only when no owner was ever added.
            AddContent(owner);
        }

        /// <summary>
        /// Controls whether or not unrecognized args generate and exception or are simply ignored.
        /// </summary>
        public bool AllowUnrecognizedArgs
        {
            get { return m_allowUnrecognizedArgs; }

            set { m_allowUnrecognizedArgs = value; }
        }

        /// <summary>
        /// Exposed so the command-line usage text can ask owners implementing ICommandLine for
        /// example commands.
        /// </summary>
        internal List<Object> RegisteredOwners
        {
            get { return m_registeredOwners; }
        }

        /// <summary>
        /// Keys are lower-cased parameter names, holding only values actually supplied during the
        /// last Parse.
        /// </summary>
        internal Dictionary<string, ParseableNameValueObj> ParseableValues
        {
            get { return m_ownerValues; }
        }

        /// <summary>
        /// Collection of all parseable objects discovered - from both the calling class as well as any registered classes.
        /// </summary>
        protected List<ParseableBaseObj> DiscoveredArgs
        {
            get { return m_discoveredArgs; }
        }

        /// <summary>
        /// Read accessor for the value of anyy exception thrown during parsing.
        /// </summary>
        protected string ThrownExceptionMessage
        {
            get { return m_thrownExceptionMessage; }
        }

        /// <summary>
        /// Test to determin if a parameter name has been discovered.
        /// </summary>
        /// <param name="argName">name to test</param>
        /// <returns>true is parameter name was established.</returns>
        public bool Contains(string argName)
        {
            // Case-insensitive, because both the stored keys and the query are lower-cased. A null
            // or empty name gives false.
            return(GetNameValueObj(argName) != null);
        }

        /// <summary>
        /// Indexer for accessins the parameter values - Indexed by the parameter name.
        /// </summary>
        /// <param name="argName">Name if the parameter to return.</param>
        /// <returns>Value of argument, cast to the appropriate managed type.</returns>
        public object this[string argName]
        {
            get
            {
                ParseableNameValueObj pnvObj = GetNameValueObj(argName);
                // Null always means the name was not supplied, because a conversion that yields
                // null throws before anything is stored.
                return (pnvObj == null) ? null : pnvObj.Value;
            }
        }

        /// <summary>
        /// Main method to call to parse the inputs.  Throws a ParseException on failure.
        /// Parse will fail if any required paramters are missing or an unrecognized input is encountered
        /// and unrecognized args are not allowed.
        /// <seealso cref="AllowUnrecognizedArgs"/> field.
        /// </summary>
        public void Parse()
        {
            // Clear it all out!
            m_ownerValues.Clear();

            // Clear any old thrown exception messages...
            m_thrownExceptionMessage = null;

            // Runs before the empty-owner check, so the hook is called even when Parse then fails.
            OnParseStarted();

            // Counts owners, not discovered members: an owner with no attributed members passes
            // this check and parses nothing.
            if (m_registeredOwners.Count == 0)
            {
                // Throw an exception if there is nothing to parse...
                ThrowException(ParseStatus.NoParseableContentRegistered, null, null, null);
            }

            ParseInputs();
            // Dependencies are checked only after every input is stored, so the order in which
            // parameters appear does not matter.
            checkDependencies();
            
            // Not reached when ParseInputs or the dependency check throws, but it does run before
            // the required check below.
            OnParseFinished();

            // Supplying "help" or "?" skips the required check, so a help request does not fail on
            // missing parameters. Each one only counts when it maps to a registered member, since
            // unregistered names never reach the value dictionary.
            if (this[m_helpArgLongName] == null && this[m_helpArgShortName] == null)
            {
                // Checks that all required args are loaded...
                CheckRequiredArgs();
            }
        }

        /// <summary>
        /// Virtual method called for deriving subclasses once the parsing is starting.
        /// </summary>
        protected virtual void OnParseStarted()
        {
            // Nothing in the base case
        }

        /// <summary>
        /// Virtual method called by deriving subclasses to distinguish a particular resource (commandlin, registry, or environment)
        /// from which to retrieve theie argumment values.
        /// </summary>
        protected virtual void ParseInputs()
        {
            // Nothing in the base case...
        }

        /// <summary>
        /// Virtual method called for deriving subclasses once parsing has completed.
        /// </summary>
        protected virtual void OnParseFinished()
        {
            // Nothing in the base case
        }

        /// <summary>
        /// Routine to throw and app exception based on the parsing status and some options paraemter information.
        /// </summary>
        /// <param name="status">Reason for throwing the exception</param>
        /// <param name="argName">Name of offending or causal parameter</param>
        /// <param name="argValue">Associsated value of the offensive parameter</param>
        /// <param name="dependency">Any dependent parameters encoutered in the situation</param>
        protected void ThrowException(ParseStatus status, string argName, string argValue, string dependency)
        {
            // The message is kept so usage text can show the last failure.
            ParseException ex = new ParseException(status, argName, argValue, dependency);
            m_thrownExceptionMessage = ex.Message;
            // Save the off the exception and throw it..
            throw ex;
        }

        /// <summary>
        /// Searches the dictionary of method/property names for the associated name-value object that holds
        /// the information about the parameter and its associated value.
        /// </summary>
        /// <param name="propertyFieldMethodName">Name of the property, field, or mehtod to search for.</param>
        /// <returns>Instance of the associated name-value object or null if no such object exists.</returns>
        internal ParseableNameValueObj GetNameValueObj(string propertyFieldMethodName)
        {
            // Null or empty names give null. Other names are lower-cased to match the stored keys.
            if (!String.IsNullOrEmpty(propertyFieldMethodName))
            {
                propertyFieldMethodName = propertyFieldMethodName.ToLower();
                if (m_ownerValues.ContainsKey(propertyFieldMethodName))
                {
                    return m_ownerValues[propertyFieldMethodName];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the number of distinct parameter values discovered during the parsing phase.
        /// </summary>
        public int Count
        {
            // Counts supplied values only, not discovered members.
            get { return m_ownerValues.Count; }
        }

        /// <summary>
        /// Retrieves a parseable object by its associated property, method or field name.
        /// </summary>
        /// <param name="propertyFieldMethodName">Name of the associated item</param>
        /// <returns>Instance to the associated object or null if not found.</returns>
        protected ParseableBaseObj GetParseableObjByName(string propertyFieldMethodName)
        {
            if (!String.IsNullOrEmpty(propertyFieldMethodName))
            {
                propertyFieldMethodName = propertyFieldMethodName.ToLower();
                // Search the collection of parseable objects...
                foreach (ParseableBaseObj obj in m_discoveredArgs)
                {
                    // Names are compared lower-cased; if two members share a name, the first one
                    // discovered wins.
                    if ((obj.AssociatedAttribute.Name.ToLower() == propertyFieldMethodName))
                    {
                        return obj;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A routine to step through the collection of known parameters and make sure that all
        /// required parmeters have, in fact, been filled. 
        /// </summary>
        protected void CheckRequiredArgs()
        {
            // Step throught the collection of discovered args, checking
            // each required value and make sure it is set...
            foreach (ParseableBaseObj obj in m_discoveredArgs)
            {
                // Only supplied values count. A default value applied to the member during
                // discovery does not satisfy IsRequired.
                if (obj.AssociatedAttribute.IsRequired && (GetNameValueObj(obj.AssociatedAttribute.Name) == null))
                {
                    // Missing required param... throw an exception
                    ThrowException(ParseStatus.MissingRequiredParameter, obj.AssociatedAttribute.Name, null, null);
                }
            }
        }

        /// <summary>
        /// Routine used to add the parameter name and value to the collection of recognized objects.  Checks
        /// are made to attempt to convert the input to the target data (associated property, field, or method)
        /// and if successful, the name and data value is added to the semi-final colleciton
        /// uiste to retireve arguments and their values.
        /// </summary>
        /// <param name="argSwitchName">Name of parameter to add</param>
        /// <param name="paramValue">Value of the parameter</param>
        protected void AddNameValuePairToCollection(string argSwitchName, string paramValue)
        {
            // Now that we've had a chance to parse everything into the arg collection, let's 
            // go ahead and make the final pass building the final object collection. This
            // time, we'll check for parsability and also check requirements....
            if (String.IsNullOrEmpty(argSwitchName))
            {
                // Empty names are ignored without error.
                return;
            }

            // Original spelling is kept for error messages; the lower-cased form is the key.
            string orgArgSwitchName = argSwitchName;
            argSwitchName = argSwitchName.ToLower();

            // Make suer that we are working on the dictionary and
            // not on the dictionary element itself!
            if (m_ownerValues.ContainsKey(argSwitchName))
            {
                // The first occurrence of a name wins and later ones are ignored, so "/a:1 /A:2"
                // keeps "1".
                return;
            }

            // See if the switch name has been registered...
            ParseableBaseObj obj = GetParseableObjByName(argSwitchName);

            // ThrowException always throws, so execution never continues past it with a null obj.
            if (obj == null)
            {
                // The parameter wasn't found...  
                // If unrecognized args are permitted, skip on to the next item.
                if (AllowUnrecognizedArgs)
                {
                    return;
                }

                // Must have been some evil unrecognized option - save off 
                // the settings and throw an exception out to the user.
                ThrowException(ParseStatus.UnrecognizedParameter, orgArgSwitchName, null, null);
            }

            // Do the actual mapping...
            object convertedParamValue = null;

            // Every conversion failure is logged and leaves the value null, so all bad inputs end
            // in the same InvalidArgValue exception below.
            try
            {
                // Attempt to convert the value from its raw string form to the
                // resultant form by calling registered setter.
                convertedParamValue = ParseableBaseObj.ConvertParamValue(paramValue, obj);
                // The converted value is pushed into the member before the pair is recorded.
                obj.Value = convertedParamValue;
            }
            catch (InvalidCastException)
            {
                // Allow the other conversions to fall through to the value being
                // null as well.  That way, we'll get a consistent thrown exception no matter
                // what the invalid input.
                string msg = String.Format(Resources.Strings.ValueConversion, orgArgSwitchName, paramValue);
                ErrorTrace.WriteLine(this, msg);
            }
            catch (ArgumentException)
            {
                // Allow the other conversions to fall through to the value being
                // null as well.  That way, we'll get a consistent thrown exception no matter
                // what the invalid input.
                string msg = String.Format(Resources.Strings.ValueConversion, orgArgSwitchName, paramValue);
                ErrorTrace.WriteLine(this, msg);
            }
            catch (FormatException)
            {
                // Allow the other conversions to fall through to the value being
                // null as well.  That way, we'll get a consistent thrown exception no matter
                // what the invalid input.
                string msg = String.Format(Resources.Strings.ValueImproperFormat, orgArgSwitchName);
                ErrorTrace.WriteLine(this, msg);
            }
            catch (Exception)
            {
                string msg = String.Format(Resources.Strings.ValueConversion, orgArgSwitchName, paramValue);
                ErrorTrace.WriteLine(this, msg);
            }

            // Also rejects a conversion that succeeds but returns null, which keeps null out of
            // the value dictionary.
            if (convertedParamValue == null)
            {
                ThrowException(ParseStatus.InvalidArgValue, orgArgSwitchName, paramValue, null);
            }

            ParseableNameValueObj pnvObj = new ParseableNameValueObj(obj, convertedParamValue);
            m_ownerValues.Add(argSwitchName, pnvObj);
        }

        /// <summary>
        /// Adds generic content to parse.  The content may contain
        /// one or more packages of metadata describing properties, methods, or fields.
        /// </summary>
        /// <param name="owner">The object or routine to register for metadata content extraction</param>
        public void AddContent(Object owner)
        {
            // Paranoid Insurance!
            if (owner == null)
            {
                // Owners cannot be null, because discovery reflects over the owner's runtime type.
                throw new ArgumentNullException("owner");
            }

            // Add this object to the collection of owners so that
            // by the time that parsing occurs, we've already detected which
            // which parseable objects we have to work with.
            m_registeredOwners.Add(owner);

            Type t = owner.GetType();
            // Includes non-public and static members, so private fields and static properties can
            // be parse targets.
            MemberInfo[] members = t.GetMembers(
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);

            foreach (MemberInfo member in members)
            {
                // Attributes are read without inheritance from base members.
                object[] attrs = member.GetCustomAttributes(false);
                foreach (Attribute propertyAttribute in attrs)
                {
                    // Matches every subclass too, so each parser discovers command-line and
                    // registry members alike; parsers filter by attribute type themselves.
                    if (propertyAttribute is ParseValueAttribute)
                    {
                        ParseValueAttribute parseableContentAttribute = (ParseValueAttribute)propertyAttribute;
                        bool isSuccessful = false;
                        try
                        {
                            // A member whose setup fails, such as a default value that will not
                            // convert, is logged and skipped. Registration of the other members
                            // carries on.
                            isSuccessful = ProcessParseableContentAttribute(member, parseableContentAttribute, owner);
                        }
                        catch (System.Exception ex)
                        {
                            ErrorTrace.WriteLine(this, "Error processing attribute: '{0}'.", ex.Message);
                        }
                        // One member registers at most once even with several parse attributes. A
                        // member that is not a property, method or field returns false, so the
                        // next attribute is tried.
                        if (isSuccessful)
                        {
                            // We only need 1 attribute to make the routine
                            // exposed for execution.
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// ToString override to emit the listing of all parseable objects discovered.
        /// </summary>
        /// <returns>a string represenation of the object</returns>
        public override string ToString()
        {
            // For debugging mostly...
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("Parsable objects include...");
            foreach (ParseableBaseObj o in m_discoveredArgs)
            {
                // Shows each member's current value, which may be a default rather than a supplied
                // value.
                sb.AppendLine(String.Format("{0} = {1}", o.AssociatedAttribute.Name, o.Value));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds a parsebile object based on a combination of the attribute
        /// and the owning instance containing the metadata.
        /// </summary>
        /// <param name="memberInfo">MemberInfo to process</param>
        /// <param name="parseableContentAttribute"></param>
        /// <param name="parseableContent"></param>
        /// <returns>True if the attribute is parseable</returns>
        protected bool ProcessParseableContentAttribute(MemberInfo memberInfo, ParseValueAttribute parseableContentAttribute, object parseableContent)
        {
            if (memberInfo == null) throw new ArgumentNullException("memberInfo");
            if (parseableContentAttribute == null) throw new ArgumentNullException("parseableContentAttribute");
            if (parseableContent == null) throw new ArgumentNullException("parseableContent");

            // The attribute instance itself is changed. Unnamed attributes take the member name,
            // and later lookups match that name case-insensitively.
            if (String.IsNullOrEmpty(parseableContentAttribute.Name))
            {
                // If the attribute does not specify a name, use the property or field name...
                parseableContentAttribute.Name = memberInfo.Name;
            }

            if (memberInfo is PropertyInfo)
            {
                PropertyInfo property = (PropertyInfo)memberInfo;
                // typeof(Nullable) marks "no conversion type set"; it is replaced by the property
                // type.
                if (parseableContentAttribute.ConversionType == typeof(Nullable))
                {
                    // Set conversion type...
                    parseableContentAttribute.ConversionType = property.PropertyType;
                }
                ParseableMethodObj obj = new ParseableMethodObj(parseableContentAttribute, parseableContent, property);
                // A default applies only when the member is currently null. It is converted from
                // its string form, so a DefaultValue of 5 goes in as "5".
                if (parseableContentAttribute.DefaultValue != null && obj.Value == null)
                {
                    // Apply the default value...
                    obj.Value = ParseableBaseObj.ConvertParamValue(parseableContentAttribute.DefaultValue.ToString(), obj);
                }
                // The member is added only after the default has converted; a failing default
                // leaves it undiscovered.
                m_discoveredArgs.Add(obj);
                return true;
            }
            else if (memberInfo is MethodInfo)
            {
                MethodInfo method = (MethodInfo)memberInfo;
                // For methods, the conversion target is the return type.
                if (parseableContentAttribute.ConversionType == typeof(Nullable))
                {
                    // Set conversion type...
                    parseableContentAttribute.ConversionType = method.ReturnType;
                }
                ParseableMethodObj obj = new ParseableMethodObj(parseableContentAttribute, parseableContent, method);
                if (parseableContentAttribute.DefaultValue != null && obj.Value == null)
                {
                    // Apply the default value...
                    obj.Value = ParseableBaseObj.ConvertParamValue(parseableContentAttribute.DefaultValue.ToString(), obj);
                }
                m_discoveredArgs.Add(obj);
                return true;
            }
            else if (memberInfo is FieldInfo)
            {
                FieldInfo field = (FieldInfo)memberInfo;
                if (parseableContentAttribute.ConversionType == typeof(Nullable))
                {
                    // Set conversion type...
                    parseableContentAttribute.ConversionType = field.FieldType;
                }
                ParseableFieldObj obj = new ParseableFieldObj(parseableContentAttribute, parseableContent, field);
                if (parseableContentAttribute.DefaultValue != null && obj.Value == null)
                {
                    // Apply the default value...
                    obj.Value = ParseableBaseObj.ConvertParamValue(parseableContentAttribute.DefaultValue.ToString(), obj);
                }
                m_discoveredArgs.Add(obj);
                return true;
            }

            // Other member kinds, such as events, are not parse targets.
            return false;
        }

        // These are discovered objects for which we want
        // to parse
        private Dictionary<string, ParseableNameValueObj> m_ownerValues = new Dictionary<string, ParseableNameValueObj>();
        private List<ParseableBaseObj> m_discoveredArgs = new List<ParseableBaseObj>();

        /// <summary>
        /// Unrecognized names throw unless a caller opts in.
        /// </summary>
        private bool m_allowUnrecognizedArgs = false;

        // A collection of owners of this parser instance
        private List<Object> m_registeredOwners = new List<Object>();

        /// <summary>
        /// Lower-case, matching the keys that the value dictionary uses.
        /// </summary>
        private const string m_helpArgLongName = "help";
        private const string m_helpArgShortName = "?";
        private string m_thrownExceptionMessage;
        

        /// <summary>
        /// Every supplied parameter's dependencies must also be supplied. Dependencies of
        /// parameters that were not supplied are never checked. A failure reports the whole
        /// dependency list, not just the missing name.
        /// </summary>
        private void checkDependencies()
        {
            foreach (var argValue in m_ownerValues.Values)
            {
                ParseValueAttribute attrib = argValue.ParseableObj.AssociatedAttribute;

                // Now, verify that all dependencies exist...
                if ((attrib != null) && (attrib.Dependencies != null))
                {
                    foreach (string dependency in attrib.Dependencies)
                    {
                        // Dependency names are matched case-insensitively through the indexer.
                        if (this[dependency] == null)
                        {
                            ThrowException(ParseStatus.Dependency, attrib.Name, null, attrib.DependencyList);
                        }
                    }
                }
            }
        }
    }
}

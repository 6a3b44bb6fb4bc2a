namespace Sage.Parser.Resources
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Strings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Strings()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Sage.Parser.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Dependency
        {
            get { return ResourceManager.GetString("Dependency", resourceCulture); }
        }

        internal static string Failed
        {
            get { return ResourceManager.GetString("Failed", resourceCulture); }
        }

        internal static string InvalidArgSyntax
        {
            get { return ResourceManager.GetString("InvalidArgSyntax", resourceCulture); }
        }

        internal static string InvalidArgValue
        {
            get { return ResourceManager.GetString("InvalidArgValue", resourceCulture); }
        }

        internal static string MissingArgValue
        {
            get { return ResourceManager.GetString("MissingArgValue", resourceCulture); }
        }

        internal static string MissingRequiredParameter
        {
            get { return ResourceManager.GetString("MissingRequiredParameter", resourceCulture); }
        }

        internal static string NoParseableContentRegistered
        {
            get { return ResourceManager.GetString("NoParseableContentRegistered", resourceCulture); }
        }

        internal static string Successful
        {
            get { return ResourceManager.GetString("Successful", resourceCulture); }
        }

        internal static string UnrecognizedParameter
        {
            get { return ResourceManager.GetString("UnrecognizedParameter", resourceCulture); }
        }

        internal static string ValueConversion
        {
            get { return ResourceManager.GetString("ValueConversion", resourceCulture); }
        }

        internal static string ValueImproperFormat
        {
            get { return ResourceManager.GetString("ValueImproperFormat", resourceCulture); }
        }
    }
}

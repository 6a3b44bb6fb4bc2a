using System;
using System.Text;

namespace Sage.Parser.Parsers.Ini
{
    /// <summary>
    /// Values are taken from the owner's discovered members rather than from argument text. The
    /// output methods then write them back out as name="value" pairs.
    /// </summary>
    public class IniParser : CoreParser
    {
        #region Members and Constructors

        /// <summary>
        /// Default Ctor - allows class to be hooked up elsewhere
        /// </summary>
        public IniParser()
            : base()
        {
        }

        /// <summary>
        /// Constructor - Allows for the creation of a INI parameter parser
        /// </summary>
        /// <param name="owner"> Object (usually the parent application) that contains the INI parameters tht needs parsing </param>
        public IniParser(object owner)
            : base(owner)
        {
        }

        #endregion

        #region Methods and Properties

        /// <summary>
        /// Concrete implementation of ParseInputs() specifically for ini file parsing
        /// </summary>
        protected override void ParseInputs()
        {
            foreach (ParseableBaseObj iniParam in DiscoveredArgs)
            {
                if (iniParam.Value != null)
                {
                    // Members whose value is null are skipped and never enter the name/value
                    // collection.
                    this.AddNameValuePairToCollection(iniParam.AssociatedAttribute.Name, iniParam.Value.ToString());
                }
            }
        }

        /// <summary>
        /// Public helper function that generates the a simple command-line from the loaded object that can later be used 
        /// to "re-initialize" a class that relies on arguments being passed to it.
        /// </summary>
        public string GetCommandLine()
        {
            StringBuilder commandLine = new StringBuilder();
            // A null builder switches that output form off. Passing both would fill both in one
            // pass.
            generateOutput(null, commandLine);

            return commandLine.ToString();
        }

        /// <summary>
        /// Public helper function that outputs a dump of the INI contents
        /// </summary>
        public void DumpCommandLineToConsole()
        {
            StringBuilder dump = new StringBuilder();
            generateOutput(dump, null);
            Console.Write(dump.ToString());
        }

        /// <summary>
        /// Populators for returning INI data under various mannors
        /// </summary>
        private void generateOutput(StringBuilder dump, StringBuilder commandLine)
        {
            string argSwitch = "";
            string argValue = "";
            object iniArg = null;

            foreach (ParseableBaseObj iniParam in DiscoveredArgs)
            {
                argSwitch = iniParam.AssociatedAttribute.Name;
                // This is reset for each member, so a member with no value prints "" instead of
                // the previous member's value, as with Host="".
                argValue = "";

                if (iniParam.Value != null)
                {
                    // The text is converted again through the member's ConversionType. A null
                    // result prints "", and member types other than int, bool, enum and string
                    // throw ArgumentException here.
                    iniArg = ParseableBaseObj.ConvertParamValue(iniParam.Value.ToString(), iniParam);

                    if (iniArg != null)
                        argValue = iniArg.ToString();
                }

                if (commandLine != null)
                    commandLine.Append(String.Format(" {0}=\"{1}\"", argSwitch, argValue));

                if (dump != null)
                    dump.Append(String.Format("{0}=\"{1}\"\n", argSwitch, argValue));
            }
        }
        #endregion
    }
}

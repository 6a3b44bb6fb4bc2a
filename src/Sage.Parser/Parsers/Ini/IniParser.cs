using System;
using System.Text;

namespace Sage.Parser.Parsers.Ini
{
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
            foreach (ParseableBaseObj INIParam in DiscoveredArgs)
            {
                if (INIParam.Value != null)
                {
                    this.AddNameValuePairToCollection(INIParam.AssociatedAttribute.Name, INIParam.Value.ToString());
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
            StringBuilder sb = new StringBuilder();
            string ArgSwitch = "";
            string ArgValue = "";
            object INIArg = null;

            foreach (ParseableBaseObj INIParam in DiscoveredArgs)
            {
                ArgSwitch = INIParam.AssociatedAttribute.Name;
                ArgValue = "";

                if (INIParam.Value != null)
                {
                    INIArg = ParseableBaseObj.ConvertParamValue(INIParam.Value.ToString(), INIParam);

                    if (INIArg != null)
                        ArgValue = INIArg.ToString();
                }

                sb.Append(String.Format(" {0}=\"{1}\"", ArgSwitch, ArgValue));
                
                if (dump != null)
                    dump.Append(String.Format("{0}=\"{1}\"\n", ArgSwitch, ArgValue));
            }

            if (commandLine != null)
                commandLine.Append(sb.ToString());
        }
        #endregion
    }
}

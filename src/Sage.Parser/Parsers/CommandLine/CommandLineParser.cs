namespace Sage.Parser.Parsers.CommandLine
{
    using System;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Parser to process all parseable objects containing a command line attribute.
    /// </summary>
    public class CommandLineParser : CoreParser
    {
        /// <summary>
        /// Initializes a new instance of the CommandLineParser class.
        /// </summary>
        /// <param name="commandLineArgs"></param>
        public CommandLineParser(string[] commandLineArgs)
        {
            // Only stores the arguments; they are read when Parse runs.
            SetCommandLineArgs(commandLineArgs);
        }

        /// <summary>
        /// Initializes a new instance of the CommandLineParser class.
        /// </summary>
        public CommandLineParser()
        {
        }

        /// <summary>
        /// Method to load the command line arguments.
        /// </summary>
        /// <param name="commandLineArgs">Command kline arugemnst to parse against any associated commandline attributes</param>
        public void SetCommandLineArgs(string[] commandLineArgs)
        {
            m_commandLineArgs = commandLineArgs;
        }

        /// <summary>
        /// Overrides the ParseInputs routine to parse and extract argument names and values.
        /// </summary>
        protected override void ParseInputs()
        {
            // Parsing stops at the first argument for which processArg returns false.
            bool keepParsing = true;

            // Iterate over the commandLineArgs searching for a value that starts with / or - 
            foreach (string commandLineParameter in m_commandLineArgs)
            {
                if (!keepParsing)
                {
                    return;
                }

                // Every token must start with "-" or "/". A bare token such as "file.txt" throws
                // InvalidArgSyntax, so values must be attached with ":" or "=".
                switch (commandLineParameter[0])
                {
                    // The usual command line argmuent delimiters
                    case m_dashArgDelim:
                    case m_slashArgDelim:
                        keepParsing = processArg(commandLineParameter);
                        break;

                    default:
                        ThrowException(ParseStatus.InvalidArgSyntax, commandLineParameter, null, null);
                        break;
                }
            }

            return;
        }

        /// <summary>
        /// Helper routine to parse the command line paraemter into two strings - the first being
        /// the name and second being the value.
        /// </summary>
        /// <param name="commandLineParameter">Argument to process</param>
        private bool processArg(string commandLineParameter)
        {
            // Local to this call, so a switch without a value is completed as "true" at the end of
            // the same call rather than waiting for the next token.
            string currentArgSwitchName = null;

            // Break the current command lin parameter into its components...
            string[] splitParams = m_argSplitter.Split(commandLineParameter, 3);

            // See if there was any split results...
            if (splitParams == null)
            {
                return false;
            }

            // With at most three pieces, "/verbose" splits to "", "verbose"; "--out=a.txt" splits
            // to "", "out", "a.txt"; "/path:C:\x" splits to "", "path", "C:\x", because the limit
            // keeps later colons inside the value.
            switch (splitParams.Length)
            {
                // In the event that the current command-line parameter the first character indicating
                // that there is only one element on the split (leading ("/" or "-")...
                case 1:
                    // Either it a value - or it is a flap...
                    if (currentArgSwitchName != null)
                    {
                        // It must be a value determined by the prior arg...
                        // Strip and quotes surrounding the argument...
                        splitParams[0] = m_quoteRemover.Replace(splitParams[0], "$1");
                        AddNameValuePairToCollection(currentArgSwitchName, splitParams[0]);
                        currentArgSwitchName = null;
                    }
                    break;

                // In the event that the current command-line parameter only yields
                // a single value during the split (there wasn't an explicit value setter
                // such as ":" or "="), it's safe to assume that the parameter alone is a 
                // Flap and need not be followed by an argument.  We'll call it with standin
                // values meaning that if the parameter is merely the presence of the name
                // (i.e. /Verbose) then the exist test will pass if tested on the otjer end.
                case 2:
                    // In this case, we received the ("/" or "-") followe by the name without any 
                    // delimiting ":".  Case in point "/Verbose".  Now, we check that if the current
                    // name is not null, the prior item was an argument with no value that was immediately
                    // terminated by another parameter (ie. "/verbose /async").  In this case, 
                    // we store verbose = true and set async = true;
                    if (currentArgSwitchName != null)
                    {
                        AddNameValuePairToCollection(currentArgSwitchName, "true");
                    }

                    // No we either have a true flap (an argument test for existance w/out a value)
                    // or the immediately succeeding argument came after a value indicator.  In either
                    // case, store off the value and continue.
                    currentArgSwitchName = splitParams[1];

                    break;

                // In the event that the present command-line parameter was followed by a ":" or "="
                // distinguisher, we'll split the resuling arg into three parts.  The first part being
                // the empty string, the second part being the current command switch value.  Started 
                // testing things for the simple case where the parameter was follwed by a single distinguisher
                // and a value separated by space, but considered that the user might use two distinguishers
                // when entering the command line arguments (ie:  Commandline.cmd -myArg:=theValue) and considered
                // that it was easier to handle that case as a discrete unit.  For example, attempting to halt further
                // processing offso back script should the arg parser encounter an invalid switch in the *first* parameter
                // rather than halting after the optional value processing of the *second* pass as demonstrated when the 
                // count is two.
                case 3:
                    // If there was a prior command line switch, and the current switch
                    // has a value indicator as well as a value for the switch...
                    if (currentArgSwitchName != null)
                    {
                        AddNameValuePairToCollection(currentArgSwitchName, "true");
                    }

                    currentArgSwitchName = splitParams[1];
                    // Strips one optional quote at each end, so "\"a b\"" becomes "a b"; the ends
                    // need not match.
                    splitParams[2] = m_quoteRemover.Replace(splitParams[2], "$1");
                    AddNameValuePairToCollection(currentArgSwitchName, splitParams[2]);
                    currentArgSwitchName = null;

                    break;
            }

            // Finally, check whether or not there was a name pending when we exited the loop...
            // This would be the case when the final switch see not give a value, for example
            // "/Verbose :" or "/Verbose".
            if (currentArgSwitchName != null)
            {
                // A bare flag is stored as the string "true", so its member must convert from
                // "true", for example a bool.
                AddNameValuePairToCollection(currentArgSwitchName, "true");
            }

            return true;
        }

        /// <summary>
        /// Console output wraps the summary line at Console.WindowWidth and uses "\n". Window
        /// output uses Environment.NewLine and never wraps.
        /// </summary>
        public enum UsageStyle
        {
            Console,
            Window
        }

        /// <summary>
        /// Returns the usage messaged based on any example usage provided in any class registered
        /// implementing the ICommandLine interface.
        /// </summary>
        /// <param name="usageStyle">a Console or Window rendering</param>
        /// <param name="appTitle">The application title</param>
        /// <returns>string containing the application titile, options, and example usage.</returns>
        public string GetUsageMessage(UsageStyle usageStyle, string appTitle)
        {
            if (usageStyle == UsageStyle.Console) return getConsoleUsageMessage(appTitle);
            return getWindowUsageMessage(appTitle);
        }

        /// <summary>
        /// Description column for console options: "    -" plus the name is padded to 36
        /// characters. For "verbose" that is 12 characters plus 24 spaces; names of 31 or more
        /// characters get no padding.
        /// </summary>
        private const int m_defaultUsageSpacing = 36;

        private string getWindowUsageMessage(string appTitle)
        {
            string nl = System.Environment.NewLine;
            StringBuilder sbMain = new StringBuilder();
            sbMain.Append(appTitle);
            sbMain.Append(nl);
            sbMain.Append(nl);
            // Shows the last parse failure above the option list.
            if (ThrownExceptionMessage != null)
            {
                sbMain.Append(ThrownExceptionMessage);
                sbMain.Append(nl);
                sbMain.Append(nl);
            }

            sbMain.Append("Options:");
            sbMain.Append(nl);
            sbMain.Append(nl);

            // Lists every discovered member in discovery order, whether or not it was supplied.
            foreach (ParseableBaseObj o in DiscoveredArgs)
            {
                CommandLineAttribute clAttribute = o.AssociatedAttribute as CommandLineAttribute;
                string displayName = clAttribute.DisplayName;
                if (String.IsNullOrEmpty(displayName))
                {
                    displayName = o.AssociatedAttribute.Name;
                }

                sbMain.Append(String.Format("/{0}", displayName));
                sbMain.Append(nl);
                sbMain.Append(clAttribute.Description);
                sbMain.Append(nl);
                sbMain.Append(nl);
            }

            if (DiscoveredArgs.Count == 0)
            {
                sbMain.Append(nl);
            }

            sbMain.AppendLine("Examples commands:");
            sbMain.AppendLine();

            // Example commands come only from owners implementing ICommandLine.
            foreach (object owner in RegisteredOwners)
            {
                if (owner is ICommandLine)
                {
                    Collection<CommandUsage> usages = ((ICommandLine) owner).GetExampleUsage();
                    if ((usages != null) && (usages.Count > 0))
                    {
                        // Aligns commands per owner. With a longest description of 20, "List
                        // files" (10) gets ":" plus 11 spaces, and the command starts at column
                        // 22, the same as for the longest entry.
                        int maxDesLen = getMaxDescriptionLength(usages);
                        foreach (CommandUsage usage in usages)
                        {
                            if (!String.IsNullOrEmpty(usage.Description))
                            {
                                // Pad a blank string at the end of the description 
                                // string so that when we add the command string component
                                // it lines up nicely on the screen...
                                string des = usage.Description;
                                int paddingLen = maxDesLen;
                                if (!String.IsNullOrEmpty(des))
                                {
                                    paddingLen = paddingLen - des.Length + 1;
                                }
                                if (!des.EndsWith(":"))
                                {
                                    des += ":";
                                }

                                des += new string(' ', paddingLen);
                                des += usage.Command;

                                sbMain.Append(des);
                                sbMain.Append(nl);
                                sbMain.Append(nl);
                            }
                        }
                    }
                }
            }

            return sbMain.ToString();
        }

        private int getMaxDescriptionLength(Collection<CommandUsage> commands)
        {
            int maxLen = 0;
            foreach (CommandUsage c in commands)
            {
                // Null or empty descriptions are ignored; the result is 0 when none remain.
                if (!string.IsNullOrEmpty(c.Description) && c.Description.Length > maxLen)
                {
                    maxLen = c.Description.Length;
                }
            }
            return maxLen;
        }

        private string getConsoleUsageMessage(string appTitle)
        {
            string eol = "\n";
            StringBuilder sbMain = new StringBuilder();
            StringBuilder sbOptions = new StringBuilder();

            sbMain.Append(eol);
            sbMain.Append(appTitle);
            sbMain.Append(eol);
            sbMain.Append(eol);
            if (ThrownExceptionMessage != null)
            {
                sbMain.Append(ThrownExceptionMessage);
                sbMain.Append(eol);
                sbMain.Append(eol);
            }

            sbOptions.Append("Options:\n");
            // Starts from everything already written, title and error message included, so the
            // first wrap comes earlier.
            int curLen = sbMain.Length;

            // The actual numer of chars in window.  This is used for wrapping the first line - as
            // a"usage' test of the parameters. 
            // Essentially, try to keep the command prompt usage messaged within
            // the max windows width.
            int windowWidth = System.Console.WindowWidth;

            foreach (ParseableBaseObj o in DiscoveredArgs)
            {
                CommandLineAttribute clAttribute = o.AssociatedAttribute as CommandLineAttribute;
                string displayName = clAttribute.DisplayName;
                if (String.IsNullOrEmpty(displayName))
                {
                    displayName = o.AssociatedAttribute.Name;
                }

                sbMain.Append(String.Format("[-{0}] ", displayName));
                // 4 counts the "[-" and "] " around the name, so "verbose" adds 11.
                curLen = curLen + 4 + displayName.Length;

                // The break comes after the item that crosses the width, so a line can run past
                // the window by one item.
                if (curLen >= windowWidth)
                {
                    sbMain.Append(eol);
                    curLen = 0;
                }

                string name = String.Format("    -{0}", displayName);
                string spacing = "";
                if (m_defaultUsageSpacing - name.Length > 0)
                {
                    spacing = new String(' ', (m_defaultUsageSpacing - name.Length));
                }

                // Not really concerned about much word wrap - 
                // allow the window to continue past its boundaries...
                sbOptions.Append(String.Format("{0}{1}{2}", name, spacing, clAttribute.Description));
                sbOptions.Append(eol);
            }

            // The summary line and the options block are separated by a newline.
            return String.Format("{0}\n{1}", sbMain.ToString(), sbOptions.ToString());
        }

        private string[] m_commandLineArgs;

        // these two entries are mutually exclusive...
        private const char m_dashArgDelim = '-';
        private const char m_slashArgDelim = '/';

        /// <summary>
        /// Matches one or two leading dashes or a leading slash, then any "=" or ":" as the
        /// name/value separator.
        /// </summary>
        private Regex m_argSplitter
            = new Regex(@"^-{1,2}|^/|=|:", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        // Removes starting and ending quotes from the value...
        private Regex m_quoteRemover
            = new Regex(@"^['""]?(.*?)['""]?$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
    }
}

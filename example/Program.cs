namespace Example
{
    using System;
    using System.Collections.ObjectModel;
    using Sage.Parser;
    using Sage.Parser.Parsers.CommandLine;
    using Sage.Parser.Parsers.Ini;

    /// <summary>
    /// How the greeting is written.
    /// </summary>
    public enum Style
    {
        Plain,
        Loud
    }

    /// <summary>
    /// The options of the example, filled from its command line.
    /// </summary>
    public class Options : ICommandLine
    {
        [CommandLine(IsRequired = true, Description = "Who to greet")]
        public string Name;

        [CommandLine(DisplayName = "count", Description = "How many times to greet")]
        public int Repeat { get; set; }

        [CommandLine(Description = "Say what is done")]
        public bool Verbose;

        [CommandLine(Description = "Plain or Loud")]
        public Style Style;

        [CommandLine(Description = "Show this message")]
        public bool Help;

        /// <summary>
        /// Example command lines for the usage message.
        /// </summary>
        public Collection<CommandUsage> GetExampleUsage()
        {
            Collection<CommandUsage> usages = new Collection<CommandUsage>();
            usages.Add(new CommandUsage("Greet alice", "-name:alice"));
            usages.Add(new CommandUsage("Greet bob loudly, twice", "-name:bob /repeat=2 -style:Loud"));
            return usages;
        }
    }

    /// <summary>
    /// Parses its command line into Options and prints what it parsed.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            Options options = new Options();
            CommandLineParser parser = new CommandLineParser(args);
            parser.AddContent(options);

            bool failed = false;
            try
            {
                parser.Parse();
            }
            catch (ParseException)
            {
                failed = true;
            }

            if (failed || options.Help)
            {
                // The usage message carries the message of a failed Parse.
                Console.WriteLine(parser.GetUsageMessage(CommandLineParser.UsageStyle.Console, "Example"));
                return failed ? 1 : 0;
            }

            new IniParser(options).DumpCommandLineToConsole();
            return 0;
        }
    }
}

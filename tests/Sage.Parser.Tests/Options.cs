/*
 * The test owner shared by the command-line and ini tests. Each attributed field or property
 * becomes one argument, whether a field or an auto-property. GetExampleUsage supplies the examples
 * shown in the usage message.
 */
namespace Sage.Parser.Tests
{
    using System.Collections.ObjectModel;
    using Sage.Parser.Parsers.CommandLine;

    public enum Level
    {
        Low,
        High
    }

    /// <summary>
    /// An owner as a caller of the library writes one: attributed fields and properties.
    /// </summary>
    public class Options : ICommandLine
    {
        /// <summary>
        /// Parse fails with MissingRequiredParameter when absent, unless help is given; the value
        /// is upper-cased on parse.
        /// </summary>
        [CommandLine(IsRequired = true, ToUpperCase = true, Description = "Who runs it")]
        public string Name;

        /// <summary>
        /// "number" becomes the {number} placeholder in usage text, while the argument name stays
        /// Port.
        /// </summary>
        [CommandLine(DisplayName = "number", Description = "The port to use")]
        public int Port { get; set; }

        [CommandLine]
        public bool Verbose;

        [CommandLine]
        public Level Mode;

        [CommandLine]
        public string Path;

        [CommandLine(DefaultValue = "out.txt")]
        public string Output { get; set; }

        /// <summary>
        /// Giving Host without port makes Parse fail with ParseStatus.Dependency.
        /// </summary>
        [CommandLine(Dependencies = new string[] { "port" })]
        public string Host;

        [CommandLine]
        public bool Help;

        public Collection<CommandUsage> GetExampleUsage()
        {
            Collection<CommandUsage> usages = new Collection<CommandUsage>();
            usages.Add(new CommandUsage("Run as alice", "-name:alice"));
            usages.Add(new CommandUsage("Serve on a port", "-name:bob -port:8080"));
            return usages;
        }
    }
}

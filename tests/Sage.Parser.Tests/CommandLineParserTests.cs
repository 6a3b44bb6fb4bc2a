/*
 * Exercises CommandLineParser against the shared Options owner. A helper builds a parser over the
 * given arguments, registers the owner and parses. The tests then check the owner's filled members
 * and the parser's indexer, Contains and Count. They also check the status and message of each
 * ParseException, the AllowUnrecognizedArgs and help paths, and both usage-message styles after a
 * failed parse.
 */
namespace Sage.Parser.Tests
{
    using Sage.Parser.Parsers.CommandLine;
    using Xunit;

    public class CommandLineParserTests
    {
        /// <summary>
        /// Parse throws on any failure, so tests that expect one wrap this helper in Assert.Throws;
        /// the parser is returned so its lookup members can be checked.
        /// </summary>
        private static CommandLineParser Parse(Options options, params string[] args)
        {
            CommandLineParser parser = new CommandLineParser(args);
            parser.AddContent(options);
            parser.Parse();
            return parser;
        }

        [Fact]
        public void ParseFillsTheOwnersFieldsAndProperties()
        {
            Options options = new Options();
            // Covers the -, / and -- prefixes and both ':' and '=' separators; the quoted path
            // loses its quotes, and Mode is given as the enum name text.
            CommandLineParser parser = Parse(options, "-name:alice", "/port=8080", "--verbose", "-path:\"C:\\Program Files\"", "-mode:High");

            Assert.Equal("ALICE", options.Name);
            Assert.Equal(8080, options.Port);
            Assert.True(options.Verbose);
            Assert.Equal("C:\\Program Files", options.Path);
            Assert.Equal(Level.High, options.Mode);
            // Output was not on the command line, so it holds the DefaultValue from its attribute.
            Assert.Equal("out.txt", options.Output);

            // Lookups succeed in any letter case ("NAME", "Port", "VERBOSE"); the value is ALICE
            // because Name's attribute sets ToUpperCase.
            Assert.Equal("ALICE", parser["NAME"]);
            Assert.Equal(8080, parser["Port"]);
            Assert.True(parser.Contains("VERBOSE"));
            Assert.False(parser.Contains("host"));
            // Count equals the five arguments given; Output, filled only from its default, does
            // not raise it to six.
            Assert.Equal(5, parser.Count);
        }

        /// <summary>
        /// The messages quote the name as typed ('bogus', 'port', 'name:a') or as the member name
        /// ('Name', 'Host'); the Host row fails because Host lists port as a dependency.
        /// </summary>
        [Theory]
        [InlineData("-name:a -bogus", ParseStatus.UnrecognizedParameter, "The argument 'bogus' is not recognized.")]
        [InlineData("-port:1", ParseStatus.MissingRequiredParameter, "The required argument 'Name' is missing.")]
        [InlineData("-name:a -port:abc", ParseStatus.InvalidArgValue, "The value 'abc' is not valid for the argument 'port'.")]
        [InlineData("-name:a -host:x", ParseStatus.Dependency, "The argument 'Host' requires the argument(s) 'port'.")]
        [InlineData("name:a", ParseStatus.InvalidArgSyntax, "The argument 'name:a' does not begin with '-' or '/'.")]
        public void ParseFailsWithStatusAndMessage(string commandLine, ParseStatus status, string message)
        {
            // Split(' ') turns a row such as "-name:a -bogus" into two separate arguments.
            ParseException ex = Assert.Throws<ParseException>(() => Parse(new Options(), commandLine.Split(' ')));

            Assert.Equal(status, ex.Status);
            Assert.Equal(message, ex.Message);
        }

        [Fact]
        public void ParseWithNothingRegisteredFails()
        {
            // No AddContent call is made, so Parse has no owner to fill.
            ParseException ex = Assert.Throws<ParseException>(() => new CommandLineParser(new string[0]).Parse());

            Assert.Equal(ParseStatus.NoParseableContentRegistered, ex.Status);
            Assert.Equal("No parseable content has been registered with the parser.", ex.Message);
        }

        [Fact]
        public void AllowUnrecognizedArgsAndHelpLetParsePass()
        {
            CommandLineParser parser = new CommandLineParser(new string[] { "-name:a", "-bogus" });
            parser.AddContent(new Options());
            // Set before Parse, this lets "-bogus" pass without being recorded, as the next
            // assertion shows.
            parser.AllowUnrecognizedArgs = true;
            parser.Parse();
            Assert.False(parser.Contains("bogus"));

            // The required Name is missing, but help skips that check.
            Assert.True(Parse(new Options(), "/help").Contains("help"));
        }

        [Fact]
        public void UsageMessageListsOptionsExamplesAndTheLastError()
        {
            // Only -port:1 is given, so Parse fails on the missing Name, and that error text then
            // appears in both usage messages.
            CommandLineParser parser = new CommandLineParser(new string[] { "-port:1" });
            parser.AddContent(new Options());
            Assert.Throws<ParseException>(() => parser.Parse());

            string console = parser.GetUsageMessage(CommandLineParser.UsageStyle.Console, "Example");
            Assert.Contains("Example", console);
            Assert.Contains("The required argument 'Name' is missing.", console);
            // Console style writes the optional member in brackets in the synopsis, and again
            // indented on its own line, with DisplayName "number" as the {number} placeholder.
            Assert.Contains("[-Port:{number}]", console);
            Assert.Contains("\n    -Port:{number}", console);
            Assert.Contains("The port to use", console);

            string window = parser.GetUsageMessage(CommandLineParser.UsageStyle.Window, "Example");
            Assert.Contains("The required argument 'Name' is missing.", window);
            // Window style uses the / prefix where Console style uses -.
            Assert.Contains("/Port:{number}", window);
            Assert.Contains("Who runs it", window);
            // Example descriptions are padded to one column: "Run as alice:" is 13 characters plus
            // 4 spaces and "Serve on a port:" is 16 plus 1, both reaching 17.
            Assert.Contains("Run as alice:    -name:alice", window);
            Assert.Contains("Serve on a port: -name:bob -port:8080", window);
        }
    }
}

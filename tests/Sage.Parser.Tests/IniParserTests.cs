/*
 * Checks that IniParser reads back the owner's current values rather than arguments.
 * GetCommandLine gives each member as Name="value" after a space. DumpCommandLineToConsole writes
 * such lines to Console.Out, which is captured here through a StringWriter.
 */
namespace Sage.Parser.Tests
{
    using System;
    using System.IO;
    using Sage.Parser.Parsers.Ini;
    using Xunit;

    public class IniParserTests
    {
        [Fact]
        public void CommandLineAndDumpGiveTheOwnersValues()
        {
            Options options = new Options();
            options.Name = "alice";
            options.Port = 8080;
            options.Mode = Level.High;

            IniParser parser = new IniParser(options);
            // After this, Name shows as ALICE through ToUpperCase, Output shows its default, and
            // Host, never set, shows as empty quotes.
            parser.Parse();

            string commandLine = parser.GetCommandLine();
            Assert.Contains(" Name=\"ALICE\"", commandLine);
            Assert.Contains(" Port=\"8080\"", commandLine);
            Assert.Contains(" Mode=\"High\"", commandLine);
            Assert.Contains(" Output=\"out.txt\"", commandLine);
            Assert.Contains(" Host=\"\"", commandLine);

            TextWriter console = Console.Out;
            StringWriter dump = new StringWriter();
            Console.SetOut(dump);
            try
            {
                parser.DumpCommandLineToConsole();
            }
            finally
            {
                // Restored in finally so a failing dump does not leave later output going to the
                // StringWriter.
                Console.SetOut(console);
            }
            Assert.Contains("Name=\"ALICE\"\n", dump.ToString());
            Assert.Contains("Port=\"8080\"\n", dump.ToString());
        }
    }
}

/*
 * Writes two values under a test key in the current user's hive. It then parses a class whose
 * members carry Registry attributes naming hive, subkey and value name, and checks the members and
 * the parser's indexer. It also checks the failure for a required value that is absent, then
 * deletes the key in finally.
 */
namespace Sage.Parser.Tests
{
    using Microsoft.Win32;
    using Sage.Parser.Parsers.Registry;
    using Xunit;

    public class RegistryParserTests
    {
        private const string SubKey = @"Software\Sage.Parser.Tests";

        private class RegistryOptions
        {
            [Registry(RegistryHive.CurrentUser, SubKey, "Port", IsRequired = true)]
            public int Port;

            [Registry(RegistryHive.CurrentUser, SubKey, "Host")]
            public string Host { get; set; }
        }

        private class AbsentOptions
        {
            [Registry(RegistryHive.CurrentUser, SubKey, "Absent", IsRequired = true)]
            public string Absent;
        }

        [Fact]
        public void ParseReadsTheRegistryAndRequiresWhatIsAbsent()
        {
            // CreateSubKey opens the key or creates it; the using block closes it before the
            // parser reads it.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SubKey))
            {
                // Stored as a DWord, the value fills the int field Port.
                key.SetValue("Port", 8080, RegistryValueKind.DWord);
                key.SetValue("Host", "example.test", RegistryValueKind.String);
            }
            try
            {
                RegistryOptions options = new RegistryOptions();
                RegistryParser parser = new RegistryParser(options);
                parser.Parse();

                Assert.Equal(8080, options.Port);
                Assert.Equal("example.test", options.Host);
                Assert.Equal(8080, parser["Port"]);
                // "host" finds the value registered as Host, so lookup ignores letter case.
                Assert.Equal("example.test", parser["host"]);

                // AbsentOptions names a value that is never written; IsRequired turns its absence
                // into MissingRequiredParameter.
                ParseException ex = Assert.Throws<ParseException>(() => new RegistryParser(new AbsentOptions()).Parse());
                Assert.Equal(ParseStatus.MissingRequiredParameter, ex.Status);
                Assert.Equal("The required argument 'Absent' is missing.", ex.Message);
            }
            finally
            {
                // Removes the key and both values even when an assertion above fails.
                Registry.CurrentUser.DeleteSubKeyTree(SubKey);
            }
        }
    }
}

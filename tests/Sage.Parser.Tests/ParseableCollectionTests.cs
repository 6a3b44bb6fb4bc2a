/*
 * Builds a ParseableCollection by hand from a field object and a property object, both bound to
 * one Options instance. It checks lookup by name and by attribute, Exists in both forms, and a
 * null result for an absent name. It also checks that enumeration returns the entries in the order
 * they were added.
 */
namespace Sage.Parser.Tests
{
    using System.Collections.Generic;
    using Sage.Parser.Parsers.CommandLine;
    using Xunit;

    public class ParseableCollectionTests
    {
        [Fact]
        public void FindsAndEnumeratesWhatWasAdded()
        {
            Options options = new Options();
            ParseableCollection collection = new ParseableCollection();
            collection.Add(new ParseableFieldObj(new CommandLineAttribute("name"), options, typeof(Options).GetField("Name")));
            // Properties are wrapped in ParseableMethodObj and fields in ParseableFieldObj.
            collection.Add(new ParseableMethodObj(new CommandLineAttribute("port"), options, typeof(Options).GetProperty("Port")));

            Assert.Equal(2, collection.Count);
            Assert.Equal("name", collection.FindByName("name").AssociatedAttribute.Name);
            // A fresh attribute with the same name finds the entry, so matching goes by name
            // rather than by instance.
            Assert.Equal("port", collection.FindByAttribute(new CommandLineAttribute("port")).AssociatedAttribute.Name);
            // An unknown name yields null instead of throwing.
            Assert.Null(collection.FindByName("host"));
            Assert.True(collection.Exists("port"));
            Assert.False(collection.Exists(new CommandLineAttribute("host")));

            List<string> names = new List<string>();
            foreach (ParseableBaseObj obj in collection)
            {
                names.Add(obj.AssociatedAttribute.Name);
            }
            Assert.Equal(new string[] { "name", "port" }, names);
        }
    }
}

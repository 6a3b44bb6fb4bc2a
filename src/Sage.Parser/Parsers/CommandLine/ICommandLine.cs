using System.Collections.ObjectModel;

namespace Sage.Parser.Parsers.CommandLine
{
   /// <summary>
   /// A list of classes belonging to the Parse.CommandLine namespace can also make use of additional built-in support - namely the
   /// implmentation of the ICommandLine interface.  Classes that implement this interface indicate that they are actively working with
   /// this library and as such, can be asked for specific information that can help administer command-lineapplication assistance.
   /// </summary>
   public interface ICommandLine
   {
      /// <summary>
      /// Classes that work within the CommandLine parsing namespace should be set up to supply at least 
      /// one valid usage for an application... demonstrating typical nuances of a specific command-line argument
      /// (where applicable)
      /// </summary>
      /// <returns> A collection of strings.  Each string within the collection is supplied assuming that each item
      ///           at one point will be added to a collections that supplies useful output to the user.
      /// </returns>
      Collection<CommandUsage> GetExampleUsage();
   }
}

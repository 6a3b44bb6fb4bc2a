// Stand-in for Sage.Diagnostics.ArgumentValidator (Sage's own, unpublished support library):
// only the members that Sage.Parser calls, written from those callers.
namespace Sage.Diagnostics
{
    using System;

    /// <summary>
    /// Checks the arguments handed to a method and throws when a check fails.
    /// </summary>
    public static class ArgumentValidator
    {
        /// <summary>
        /// Throws an ArgumentNullException naming the argument when it is null.
        /// </summary>
        /// <param name="argument">The argument to check</param>
        /// <param name="argumentName">The name of the argument</param>
        /// <param name="source">The type or routine that checks it</param>
        public static void ValidateNonNullReference(object argument, string argumentName, string source)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(argumentName, String.Format("{0}: '{1}' must not be null.", source, argumentName));
            }
        }

        /// <summary>
        /// Throws an ArgumentNullException when the string is null, or an ArgumentException naming it when it is empty.
        /// </summary>
        /// <param name="argument">The string to check</param>
        /// <param name="argumentName">The name of the argument</param>
        /// <param name="source">The type or routine that checks it</param>
        public static void ValidateNonEmptyString(string argument, string argumentName, string source)
        {
            ValidateNonNullReference(argument, argumentName, source);
            if (argument.Length == 0)
            {
                throw new ArgumentException(String.Format("{0}: '{1}' must not be empty.", source, argumentName), argumentName);
            }
        }
    }
}

// Stand-in for Sage.Diagnostics.ErrorTrace (Sage's own, unpublished support library):
// only the member that Sage.Parser calls, written from its callers.
namespace Sage.Diagnostics
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Writes error lines to the trace listeners.
    /// </summary>
    public static class ErrorTrace
    {
        /// <summary>
        /// Writes a line through System.Diagnostics.Trace, under the sender's type name.
        /// </summary>
        /// <param name="sender">The object that reports the error</param>
        /// <param name="format">A finished message, or a format when args are given</param>
        /// <param name="args">The values for the format</param>
        public static void WriteLine(object sender, string format, params object[] args)
        {
            string message = (args.Length == 0) ? format : String.Format(format, args);
            Trace.WriteLine(message, sender.GetType().FullName);
        }
    }
}

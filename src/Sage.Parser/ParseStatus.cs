namespace Sage.Parser
{
    /// <summary>
    /// enum that describes the status of a command related exception that occurred...
    /// </summary>
    public enum ParseStatus
    {
        /// <summary>
        /// Successful is value 0, so a default or unset ParseStatus reads as success.
        /// </summary>
        Successful,
        Failed,
        NoParseableContentRegistered,
        InvalidArgSyntax,
        InvalidArgValue,
        MissingArgValue,
        MissingRequiredParameter,
        UnrecognizedParameter, 
        ValueConversion,
        ValueImproperFormat,
        Dependency,
    }
}

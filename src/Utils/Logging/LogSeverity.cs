namespace IXVEVO.Vision.Utils.Logging
{
    /// <summary>
    /// Severity of a log item.
    /// </summary>
    public enum LogSeverity
    {
        Informational,
        Normal,
        Warning,
        Error,
        Dbg2,
        Dbg3
    }
}

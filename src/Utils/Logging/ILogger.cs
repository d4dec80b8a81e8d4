using System;

namespace IXVEVO.Vision.Utils.Logging
{
    /// <summary>
    /// Contract for loggers. Every call returns the new item and raises it on EventSender.
    /// </summary>
    public interface ILogger
    {
        /// <summary>Gets the events that carry the logged items.</summary>
        LoggerEventSvc EventSender { get; }

        /// <summary>Logs an item of any severity.</summary>
        LogItem Log(LogSeverity severity, int code, string message, object data = null, Type dataType = null, int percentComplete = 0);

        /// <summary>Logs a normal item.</summary>
        LogItem Normal(int code, string message, int percentComplete = 0);

        /// <summary>Logs a warning.</summary>
        LogItem Warn(int code, string message, int percentComplete = 0);

        /// <summary>Logs a level 2 debug item.</summary>
        LogItem Dbg2(int code, string message, int percentComplete = 0);

        /// <summary>Logs a level 3 debug item.</summary>
        LogItem Dbg3(int code, string message, int percentComplete = 0);
    }
}

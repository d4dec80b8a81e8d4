using System;

namespace IXVEVO.Vision.Utils.Logging
{
    /// <summary>
    /// Logger for one component: it stamps each item and raises it on EventSender.
    /// </summary>
    public class LoggerEngine : ILogger
    {
        private string componentName;

        /// <summary>Constructor.</summary>
        /// <param name="inComingComponentName">Name of the component that logs.</param>
        public LoggerEngine(string inComingComponentName)
        {
            componentName = inComingComponentName;
            EventSender = new LoggerEventSvc();
        }

        /// <summary>Gets the events that carry the logged items.</summary>
        public LoggerEventSvc EventSender { get; private set; }

        /// <summary>
        /// Logs an item: errors go out on the Error event, warnings on Warning, the rest on Notify.
        /// </summary>
        /// <returns>The logged item.</returns>
        public LogItem Log(LogSeverity severity, int code, string message, object data = null, Type dataType = null, int percentComplete = 0)
        {
            LogItem retVal = new LogItem();
            retVal.TimeStamp = DateTime.Now.ToString();
            retVal.Severity = severity;
            retVal.LogMessage = message;
            retVal.Component = componentName;
            retVal.ReturnCode = code.ToString();
            retVal.Data = data;
            retVal.DataType = dataType;
            retVal.PercentComplete = percentComplete;

            switch (severity)
            {
                case LogSeverity.Error:
                    EventSender.OnError(this, retVal);
                    break;
                case LogSeverity.Warning:
                    EventSender.OnWarning(this, retVal);
                    break;
                default:
                    EventSender.OnNotify(this, retVal);
                    break;
            }

            return (retVal);
        }

        /// <summary>Logs a normal item.</summary>
        public LogItem Normal(int code, string message, int percentComplete = 0)
        {
            return (Log(LogSeverity.Normal, code, message, percentComplete: percentComplete));
        }

        /// <summary>Logs a warning.</summary>
        public LogItem Warn(int code, string message, int percentComplete = 0)
        {
            return (Log(LogSeverity.Warning, code, message, percentComplete: percentComplete));
        }

        /// <summary>Logs a level 2 debug item.</summary>
        public LogItem Dbg2(int code, string message, int percentComplete = 0)
        {
            return (Log(LogSeverity.Dbg2, code, message, percentComplete: percentComplete));
        }

        /// <summary>Logs a level 3 debug item.</summary>
        public LogItem Dbg3(int code, string message, int percentComplete = 0)
        {
            return (Log(LogSeverity.Dbg3, code, message, percentComplete: percentComplete));
        }
    }
}

using System;

namespace IXVEVO.Vision.Utils.Logging
{
    /// <summary>
    /// One logged message, as it is handed to the logger's subscribers.
    /// </summary>
    public class LogItem
    {
        /// <summary>Gets or sets the time the item was logged.</summary>
        public string TimeStamp { get; set; }

        /// <summary>Gets or sets the severity.</summary>
        public LogSeverity Severity { get; set; }

        /// <summary>Gets or sets the message.</summary>
        public string LogMessage { get; set; }

        /// <summary>Gets or sets the name of the component that logged the item.</summary>
        public string Component { get; set; }

        /// <summary>Gets or sets the numeric return code, as text.</summary>
        public string ReturnCode { get; set; }

        /// <summary>Gets or sets the data that travels with the item.</summary>
        public object Data { get; set; }

        /// <summary>Gets or sets the type of the data.</summary>
        public Type DataType { get; set; }

        /// <summary>Gets or sets the percent complete.</summary>
        public int PercentComplete { get; set; }
    }
}

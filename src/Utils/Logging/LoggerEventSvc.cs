namespace IXVEVO.Vision.Utils.Logging
{
    /// <summary>
    /// Handler for the logger events.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="inComing">The logged item.</param>
    public delegate void LoggerEventHandler(object sender, LogItem inComing);

    /// <summary>
    /// The events that carry log items to their subscribers.
    /// </summary>
    public class LoggerEventSvc
    {
        public event LoggerEventHandler Result;
        public event LoggerEventHandler Notify;
        public event LoggerEventHandler Error;
        public event LoggerEventHandler Warning;
        public event LoggerEventHandler PercentageUpdate;

        /// <summary>Raises the Result event.</summary>
        public void OnResult(object sender, LogItem inComing)
        {
            Result?.Invoke(sender, inComing);
        }

        /// <summary>Raises the Notify event.</summary>
        public void OnNotify(object sender, LogItem inComing)
        {
            Notify?.Invoke(sender, inComing);
        }

        /// <summary>Raises the Error event.</summary>
        public void OnError(object sender, LogItem inComing)
        {
            Error?.Invoke(sender, inComing);
        }

        /// <summary>Raises the Warning event.</summary>
        public void OnWarning(object sender, LogItem inComing)
        {
            Warning?.Invoke(sender, inComing);
        }

        /// <summary>Raises the PercentageUpdate event.</summary>
        public void OnPercentageUpdate(object sender, LogItem inComing)
        {
            PercentageUpdate?.Invoke(sender, inComing);
        }
    }
}

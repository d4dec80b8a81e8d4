using IXVEVO.Vision.Utils.Logging;

namespace IXVEVO.Vision.HW.Devices
{
    /// <summary>
    /// Runs the commands that no device type handles itself.
    /// </summary>
    public class ActionInterface
    {
        private ILogger LogOut = new LoggerEngine("IXVEVO.Vision.HW.Devices.ActionInterface");

        /// <summary>
        /// Runs the action.
        /// </summary>
        /// <param name="inComingObj">The in coming object.</param>
        /// <param name="commandName">Name of the command.</param>
        /// <param name="inComingData">The in coming data.</param>
        /// <returns>A warning that the command is not supported by the device.</returns>
        public LogItem RunAction(IDeviceItem inComingObj, string commandName, object inComingData)
        {
            LogItem retVal = LogOut.Warn(600001, $"Command {commandName} is not supported by device {inComingObj.DeviceID}");
            return (retVal);
        }
    }
}

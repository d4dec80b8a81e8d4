using System;
using IXVEVO.Vision.HW.Cntrl.Dock;
using IXVEVO.Vision.HW.Devices;
using IXVEVO.Vision.Utils.Logging;

namespace IXVEVO.Vision.HW.Devices.Dock
{
    /// <summary>
    /// Used to handle the execution of DockItems in a sync or async way.
    /// </summary>
    public class ActionInterface : IXVEVO.Vision.HW.Devices.ActionInterface
    {
        /// <summary>
        /// Runs the action.
        /// </summary>
        /// <param name="inComingObj">The in coming object.</param>
        /// <param name="commandName">Name of the command.</param>
        /// <param name="inComingData">The in coming data.</param>
        /// <returns></returns>
        public LogItem RunAction(IDockItem inComingObj, string commandName, object inComingData)
        {
            LogItem retVal = new LogItem();
            retVal.TimeStamp = DateTime.Now.ToString();
            retVal.Severity = LogSeverity.Informational;

            int genericReturnCode = 800000;

            //Determine the command to execute... also known as actions in the INI.
            switch (commandName)
            {
                case "CheckForFWUpdate":
                    inComingObj.CheckForFWUpdate();
                    // "skip" tells the callers to keep the result the dock method set rather than
                    // overwrite it.
                    retVal.LogMessage = "skip";
                    break;
                case "FlashFW":
                    // The data must be a string array of at least three items: path, version and a
                    // force flag as "true" or "false". Any other type makes the cast throw.
                    string[] flashArguments = (string[])inComingData;
                    if (flashArguments == null)
                    {
                        flashArguments = new string[] { ".", "any", "false" };
                    }

                    inComingObj.FlashFW(flashArguments[0], flashArguments[1], Convert.ToBoolean(flashArguments[2]));
                    retVal.LogMessage = "skip";
                    break;
                case "HealthStatus":
                    inComingObj.HealthStatus();
                    retVal.LogMessage = "skip";
                    break;

                default:
                    // Commands not handled here go to the base interface, and their result is then
                    // relabelled below.
                    retVal = base.RunAction(inComingObj, commandName, inComingData);
                    break;

            }

            //Skip setting the result log item if we don't need to do anything to it... specific commands do thier own setting.
            if (retVal.LogMessage != "skip")
            {
                retVal.LogMessage = $"Running DockItem {retVal.Component}";
                // The generic 800000 code replaces whatever return code the base action set.
                retVal.ReturnCode = genericReturnCode.ToString();
            }

            return (retVal);
        }
    }
}

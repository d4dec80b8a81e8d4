using System.Collections.Generic;
using System.Linq;
using IXVEVO.Vision.HW.Cntrl.Dock;
using IXVEVO.Vision.HW.PCim;
using IXVEVO.Vision.Utils.Logging;
using IXVEVO.Vision.HW.SetupDI;

namespace IXVEVO.Vision.HW.Devices.Dock
{
    /// <summary>
    /// Contract for dock devices. Implementations are driven by command name through RunAction, and
    /// GetDeviceProperties is expected to finish with a health check.
    /// </summary>
    public interface IDockItem : IDeviceItem
    {
        /// <summary>
        /// Gets or sets the name of the code.
        /// </summary>
        /// <value>
        /// The name of the code.
        /// </value>
        string CodeName { get; set; }

        /// <summary>
        /// Gets or sets the sub device identifier collection.
        /// </summary>
        /// <value>
        /// The sub device identifier collection.
        /// </value>
        string[] SubDeviceIdCollection { get; set; }

        /// <summary>
        /// Gets or sets the port list.
        /// </summary>
        /// <value>
        /// The port list.
        /// </value>
        IList<PortItem> PortList { get; set; }

        /// <summary>
        /// Gets or sets the configuration check list.
        /// </summary>
        /// <value>
        /// The configuration check list.
        /// </value>
        IDeviceList ConfigCheckList { get; set; }

        /// <summary>
        /// Runs the action.
        /// </summary>
        /// <param name="commandName">Name of the command.</param>
        /// <param name="inComingData">The in coming data.</param>
        /// <returns></returns>
        LogItem RunAction(string commandName, object inComingData);

        /// <summary>
        /// Check for FW updates.
        /// </summary>
        void CheckForFWUpdate();

        /// <summary>
        /// Flash dock FW
        /// </summary>
        /// <param name="flashToolPath">The path of the flash tool.</param>
        /// <param name="versionToFlash">The fw version to flash.</param>
        /// <param name="force">if set to <c>true</c> [force].</param>
        void FlashFW(string flashToolPath = ".", string versionToFlash = "any", bool force = false);

        /// <summary>
        /// Health check for the dock device.
        /// </summary>
        void HealthStatus();

        /// <summary>
        /// Initializes this dock instance.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Get the dock device properties, fill from CIM layer, then perform the healthcheck.
        /// </summary>
        void GetDeviceProperties();

        /// <summary>
        /// Finds the index of port by name.
        /// </summary>
        /// <param name="inComingPortName">Name of the in coming port.</param>
        /// <returns></returns>
        int FindIndexOfPortByName(string inComingPortName);
    }
}

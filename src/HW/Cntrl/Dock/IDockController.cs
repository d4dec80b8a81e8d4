using IXVEVO.Vision.HW.PCim;
using IXVEVO.Vision.Utils.Logging;

namespace IXVEVO.Vision.HW.Cntrl.Dock
{
    /// <summary>
    /// Contract for dock controllers.
    /// </summary>
    public interface IDockController
    {
        /// <summary>Gets the events that the controller's messages go out on.</summary>
        LoggerEventSvc LogEventSender { get; }

        /// <summary>Gets the dock's properties from the dock CIM table.</summary>
        /// <param name="codeName">The dock's code name.</param>
        /// <returns>The properties, or null when the table has no row for the code name.</returns>
        ItemProperties FillDockDataFromCIMTables(string codeName);
    }
}

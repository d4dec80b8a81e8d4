using System.Collections.Generic;

namespace IXVEVO.Vision.HW.SetupDI
{
    /// <summary>
    /// A list of devices.
    /// </summary>
    public interface IDeviceList : IList<IListDevice>
    {
        /// <summary>Finds the first device with the given identifier.</summary>
        /// <param name="inComingDeviceID">The device identifier.</param>
        /// <returns>Its index, or -1.</returns>
        int FindFirstIndexByDeviceID(string inComingDeviceID);
    }
}

using System.Collections.Generic;

namespace IXVEVO.Vision.HW.SetupDI
{
    /// <summary>
    /// A list of devices.
    /// </summary>
    public class DeviceList : List<IListDevice>, IDeviceList
    {
        /// <summary>Finds the first device with the given identifier.</summary>
        /// <param name="inComingDeviceID">The device identifier.</param>
        /// <returns>Its index, or -1.</returns>
        public int FindFirstIndexByDeviceID(string inComingDeviceID)
        {
            return (FindIndex(d => d.DeviceID == inComingDeviceID));
        }
    }
}

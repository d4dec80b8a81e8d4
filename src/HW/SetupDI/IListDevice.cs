namespace IXVEVO.Vision.HW.SetupDI
{
    /// <summary>
    /// A device that can be held in a device list.
    /// </summary>
    public interface IListDevice
    {
        /// <summary>Gets or sets the device identifier.</summary>
        string DeviceID { get; set; }
    }
}

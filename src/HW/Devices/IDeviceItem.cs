using IXVEVO.Vision.HW.PCim;
using IXVEVO.Vision.Utils.Logging;

namespace IXVEVO.Vision.HW.Devices
{
    /// <summary>
    /// Contract for devices.
    /// </summary>
    public interface IDeviceItem
    {
        /// <summary>Gets or sets the device identifier.</summary>
        string DeviceID { get; set; }

        /// <summary>Gets or sets the status.</summary>
        string Status { get; set; }

        /// <summary>Gets or sets the error description.</summary>
        string ErrorDescription { get; set; }

        /// <summary>Gets or sets the kind of device this one is a sub-item of, such as "Dock".</summary>
        string SubItemOf { get; set; }

        /// <summary>Gets or sets the device properties.</summary>
        ItemProperties DeviceProperties { get; set; }

        /// <summary>Gets or sets the last result.</summary>
        LogItem ResultItem { get; set; }

        /// <summary>Gets or sets the events that this device's messages go out on.</summary>
        LoggerEventSvc LogEventSender { get; set; }

        /// <summary>Health check for the device.</summary>
        void HealthStatus();
    }
}

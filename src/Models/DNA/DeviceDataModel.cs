namespace IXVEVO.Vision.Models.DNA
{
    /// <summary>
    /// A device's data, as it is serialized to JSON.
    /// </summary>
    public class DeviceDataModel
    {
        /// <summary>Gets or sets the device identifier.</summary>
        public string DeviceID { get; set; }

        /// <summary>Gets or sets the status.</summary>
        public string Status { get; set; }

        /// <summary>Gets or sets the error description.</summary>
        public string ErrorDescription { get; set; }
    }
}

namespace IXVEVO.Vision.Models.DNA
{
    /// <summary>
    /// A named attribute of a device, with its default value.
    /// </summary>
    public class DeviceAttribute
    {
        /// <summary>Gets or sets the name of the attribute.</summary>
        public string AttributeName { get; set; }

        /// <summary>Gets or sets the default value.</summary>
        public string DefaultValue { get; set; }
    }
}

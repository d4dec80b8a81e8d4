namespace IXVEVO.Vision.HW.PCim
{
    /// <summary>
    /// A named property value.
    /// </summary>
    public class PropertyItem
    {
        /// <summary>Constructor.</summary>
        /// <param name="inComingName">The name.</param>
        /// <param name="inComingValue">The value.</param>
        public PropertyItem(string inComingName, object inComingValue)
        {
            Name = inComingName;
            Value = inComingValue;
        }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the value.</summary>
        public object Value { get; set; }
    }
}

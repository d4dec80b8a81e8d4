using System.Management;

namespace IXVEVO.Vision.HW.PCim
{
    /// <summary>
    /// Queries of the CIM (WMI) tables.
    /// </summary>
    public static class CimQuery
    {
        /// <summary>Gets the properties of the first instance of a class whose property has the given value.</summary>
        /// <param name="className">The CIM class.</param>
        /// <param name="propertyName">The property to match.</param>
        /// <param name="value">The value to match.</param>
        /// <returns>The instance's properties, or null when no instance matches.</returns>
        public static ItemProperties GetFirstInstanceProperties(string className, string propertyName, string value)
        {
            ItemProperties retVal = null;
            // WQL writes a backslash in a string value as two.
            string query = $"SELECT * FROM {className} WHERE {propertyName} = '{value.Replace(@"\", @"\\")}'";
            foreach (ManagementBaseObject instance in new ManagementObjectSearcher(query).Get())
            {
                retVal = new ItemProperties();
                foreach (PropertyData property in instance.Properties)
                {
                    retVal.UpdateOrAdd(new PropertyItem(property.Name, property.Value));
                }
                break;
            }

            return (retVal);
        }
    }
}

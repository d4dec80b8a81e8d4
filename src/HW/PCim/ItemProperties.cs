using System;
using System.Collections.Generic;

namespace IXVEVO.Vision.HW.PCim
{
    /// <summary>
    /// The named properties of an item.
    /// </summary>
    public class ItemProperties
    {
        /// <summary>Gets the properties.</summary>
        public List<PropertyItem> PropertyList { get; } = new List<PropertyItem>();

        /// <summary>Sets the value of the property with the item's name, or adds the item.</summary>
        /// <param name="inComing">The in coming.</param>
        public void UpdateOrAdd(PropertyItem inComing)
        {
            int index = PropertyList.FindIndex(p => p.Name == inComing.Name);
            if (index == -1)
            {
                PropertyList.Add(new PropertyItem(inComing.Name, inComing.Value));
            } else
            {
                PropertyList[index].Value = inComing.Value;
            }
        }

        /// <summary>Gets the value of a property as text.</summary>
        /// <param name="inComingName">The name.</param>
        /// <returns>The value, or null when there is no such property.</returns>
        public string GetValueByName(string inComingName)
        {
            PropertyItem retVal = PropertyList.Find(p => p.Name == inComingName);
            return (retVal == null ? null : Convert.ToString(retVal.Value));
        }
    }
}

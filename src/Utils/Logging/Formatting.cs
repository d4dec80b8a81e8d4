using System.Collections.Generic;
using System.Linq;

namespace IXVEVO.Vision.Utils.Logging
{
    /// <summary>
    /// Conversions between string arrays, lists and log text.
    /// </summary>
    public static class Formatting
    {
        /// <summary>Converts a string array to a list that can grow.</summary>
        public static IList<string> ConvertStringArrayToIList(string[] inComing)
        {
            return (new List<string>(inComing));
        }

        /// <summary>Converts a list to a string array.</summary>
        public static string[] ConvertIListToStringArray(IList<string> inComing)
        {
            return (inComing.ToArray());
        }

        /// <summary>Flattens a string array to one comma-separated string.</summary>
        public static string FlattenStringArray(string[] inComing)
        {
            return (string.Join(",", inComing));
        }
    }
}

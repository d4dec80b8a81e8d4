// Stand-in for the members of System.Management (WMI) that the library calls. WMI is a Windows
// service and the System.Management package throws off Windows, so this searcher serves CIM
// instances from a JSON file named by the environment variable CIM_DATA:
// {"<class>": [ {"<property>": value, ...}, ... ]}
// It runs WQL of the form SELECT * FROM <class> [WHERE <property> = '<value>'], where a backslash
// in the value is written \\. Names and values are compared ignoring case, as WMI does.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>Runs a WQL query over the instances in the CIM_DATA file.</summary>
    public class ManagementObjectSearcher
    {
        private static readonly Regex Wql = new Regex(
            @"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*=\s*'((?:[^'\\]|\\.)*)')?\s*$",
            RegexOptions.IgnoreCase);

        private string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        /// <summary>Returns the instances that the query matches.</summary>
        public ManagementObjectCollection Get()
        {
            Match query = Wql.Match(queryString);
            if (!query.Success)
            {
                throw new ArgumentException($"Invalid query: {queryString}");
            }

            ManagementObjectCollection retVal = new ManagementObjectCollection();
            string path = Environment.GetEnvironmentVariable("CIM_DATA");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return (retVal);
            }

            string wanted = Regex.Replace(query.Groups[3].Value, @"\\(.)", "$1");
            using JsonDocument data = JsonDocument.Parse(File.ReadAllText(path));
            foreach (JsonProperty table in data.RootElement.EnumerateObject())
            {
                if (!table.Name.Equals(query.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                foreach (JsonElement row in table.Value.EnumerateArray())
                {
                    ManagementBaseObject instance = new ManagementBaseObject();
                    bool matches = !query.Groups[2].Success;
                    foreach (JsonProperty column in row.EnumerateObject())
                    {
                        PropertyData property = new PropertyData(column.Name, ToValue(column.Value));
                        instance.Properties.Add(property);
                        if (query.Groups[2].Success
                            && column.Name.Equals(query.Groups[2].Value, StringComparison.OrdinalIgnoreCase)
                            && string.Equals(Convert.ToString(property.Value), wanted, StringComparison.OrdinalIgnoreCase))
                        {
                            matches = true;
                        }
                    }

                    if (matches)
                    {
                        retVal.Add(instance);
                    }
                }
            }

            return (retVal);
        }

        private static object ToValue(JsonElement inComing)
        {
            switch (inComing.ValueKind)
            {
                case JsonValueKind.String:
                    return (inComing.GetString());
                case JsonValueKind.Number:
                    return (inComing.TryGetInt64(out long whole) ? whole : inComing.GetDouble());
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return (inComing.GetBoolean());
                case JsonValueKind.Null:
                    return (null);
                default:
                    return (inComing.GetRawText());
            }
        }
    }

    /// <summary>The instances a query returns.</summary>
    public class ManagementObjectCollection : List<ManagementBaseObject>
    {
    }

    /// <summary>One CIM instance.</summary>
    public class ManagementBaseObject
    {
        public PropertyDataCollection Properties { get; } = new PropertyDataCollection();
    }

    /// <summary>The properties of an instance.</summary>
    public class PropertyDataCollection : List<PropertyData>
    {
    }

    /// <summary>One property of an instance.</summary>
    public class PropertyData
    {
        public PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }
}

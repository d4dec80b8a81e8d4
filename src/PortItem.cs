using System;
using System.Linq;
using System.Collections.Generic;
using IXVEVO.Vision.Utils.Logging;
using IXVEVO.Vision.HW.SetupDI;
using IXVEVO.Vision.Models.DNA;

namespace IXVEVO.Vision.HW.Devices.Dock
{
    /// <summary>
    /// A port on a dock. 
    /// </summary>
    public class PortItem
    {
        /// <summary>
        /// The name of the port.
        /// </summary>
        private string name;
        /// <summary>
        /// Description of how this port is connected.
        /// </summary>
        private string connectionType;
        /// <summary>
        /// List of SetupDI hub ids... one for each route into the same physical port.
        /// </summary>
        private IList<string> hubIDs;
        /// <summary>
        /// What number is this port?
        /// </summary>
        private string portNumber;
        /// <summary>
        /// What pnp device id is connected to this port?
        /// </summary>
        private string connectedDevicePnpDeviceID;

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public PortItem()
        {
            MakeNew();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="inComing">The in coming.</param>
        public PortItem(PortItem inComing)
        {
            // LogOut is static and initialised with the class, so it can be used before MakeNew.
            LogOut.Dbg3((800000 + RtnCDevDock.Code), "Entered PortItem(PortItem)");
            MakeNew();
            Copy(inComing);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="inComing">The in coming.</param>
        public PortItem(DeviceAttribute inComing)
        {
            LogOut.Dbg3((800000 + RtnCDevDock.Code), "Entered PortItem(DeviceAttribute)");
            MakeNew();

            // The port name is the last ':' segment of the attribute name. For example "Dock:USB1"
            // gives "USB1".
            string[] splitName = inComing.AttributeName.Split(':');
            name = splitName[splitName.Length-1];
            // The default value is a comma-separated list of hub IDs, and empty entries are kept
            // as they are.
            hubIDs = Formatting.ConvertStringArrayToIList(inComing.DefaultValue.Split(','));
            
            LogOut.Dbg2((800000 + RtnCDevDock.Code), $"Port name {name} has values {Formatting.FlattenStringArray(Formatting.ConvertIListToStringArray(hubIDs))}");
        }

        /// <summary>
        /// Initializes this Port Item.
        /// </summary>
        /// <returns></returns>
        private void MakeNew()
        {
            name = string.Empty;
            connectionType = string.Empty;
            hubIDs = new List<string>();
            portNumber = string.Empty;
            connectedDevicePnpDeviceID = string.Empty;
        }

        /// <summary>
        /// Copy from one Port Item instance to this instance.
        /// </summary>
        /// <param name="inComing">The in coming.</param>
        public void Copy(PortItem inComing)
        {
            if (inComing != null)
            {
                name = inComing.Name;
                connectionType = inComing.ConnectionType;
                hubIDs = new List<string>(inComing.HubIDs);
                portNumber = inComing.PortNumber;
                connectedDevicePnpDeviceID = inComing.ConnectedDevicePnpDeviceID;
            }
        }

        /// <summary>
        /// Gets or sets the name of the port.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the connection type.
        /// </summary>
        /// <value>
        /// The type of the connection.
        /// </value>
        public string ConnectionType
        {
            get { return connectionType; }
            set { connectionType = value; }
        }

        /// <summary>
        /// Gets or sets the hub ids.
        /// </summary>
        /// <value>
        /// The hub ids.
        /// </value>
        public IList<string> HubIDs
        {
            get { return hubIDs; }
            set { hubIDs = value; }
        }

        /// <summary>
        /// Gets or sets the port number.
        /// </summary>
        /// <value>
        /// The port number.
        /// </value>
        public string PortNumber
        {
            get { return portNumber; }
            set { portNumber = value; }
        }

        /// <summary>
        /// Gets or sets the connected device PNP device identifier.
        /// </summary>
        /// <value>
        /// The connected device PNP device identifier.
        /// </value>
        public string ConnectedDevicePnpDeviceID
        {
            get { return connectedDevicePnpDeviceID; }
            set { connectedDevicePnpDeviceID = value; }
        }

        /// <summary>Method to find the passed ID in the HubIDs list.</summary>
        /// <param name="inComingSearchID">The in coming search ID.</param>
        /// <returns></returns>
        public string IdInHubList(string inComingSearchID)
        {
            LogOut.Dbg3((800000 + RtnCDevDock.Code), "Entered IdInHubList()");
            string retVal = string.Empty;
            int counter = 0;
            bool found = false;
            // The comparison ignores case. Returns the port name on a match and an empty string
            // otherwise, so an empty port name cannot be told apart from not found.
            while (!found && counter < hubIDs.Count)
            {

                if (hubIDs[counter].ToLower() == inComingSearchID.ToLower())
                {
                    found = true;
                    retVal = name;
                }

                counter++;
            }

            return (retVal);
        }

        /// <summary>Method to append the passed string to the HubList.</summary>
        /// <param name="inComing">The in coming.</param>
        /// <returns></returns>
        public void AppendToHubList(string inComing)
        {
            LogOut.Dbg3((800000 + RtnCDevDock.Code), "Entered AppendToHubList()");

            string[] stringSplit = inComing.Split(',');
            string tempString = String.Empty;
            bool removeHubID = false;
            for (int counter = 0; counter < stringSplit.Length; counter++)
            {
                // Empty entries are skipped, which also avoids indexing an empty string below.
                if (stringSplit[counter] != String.Empty)
                {
                    removeHubID = false;

                    tempString = stringSplit[counter];
                    // A leading '-' marks the ID for removal instead of addition. For example
                    // "-ABC" removes ABC.
                    if (tempString[0] == '-')
                    {
                        tempString = tempString.Substring(1);
                        removeHubID = true;
                    }

                    // Adding is skipped if the ID is already present in any case, so no duplicates
                    // are added.
                    string storedID = hubIDs.FirstOrDefault(id => id.ToLower() == tempString.ToLower());
                    if (storedID == null && !removeHubID)
                    {
                        LogOut.Normal((500000 + RtnCDevDock.Code), $"portlist.ini: Adding port {tempString} for testing.");
                        hubIDs.Add(tempString);
                    } else if (storedID != null & removeHubID)
                    {
                        LogOut.Normal((500000 + RtnCDevDock.Code), $"portlist.ini: Removing port {tempString} for testing.");
                        hubIDs.Remove(storedID);
                    }
                }
            }
        }

        #region LocalVariables
        /// <summary>
        /// Used for object logging.
        /// </summary>
        private static ILogger LogOut = new LoggerEngine("IXVEVO.Vision.HW.Devices.Dock.PortItem");
        #endregion LocalVariables
    }
}

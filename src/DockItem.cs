using System;
using IXVEVO.Vision.HW.Cntrl;
using IXVEVO.Vision.HW.Cntrl.Dock;
using IXVEVO.Vision.HW.PCim;
using IXVEVO.Vision.Utils.Logging;
using IXVEVO.Vision.HW.SetupDI;
using System.Collections;
using System.Collections.Generic;
using IXVEVO.Vision.Utils.MgrCnfg;
using IXVEVO.Vision.Models.DNA;
using Newtonsoft.Json;

namespace IXVEVO.Vision.HW.Devices.Dock
{
    /// <summary>The Dock device.</summary>
    public class DockItem : DeviceItem, IDockItem
    {
        private ILogger LogOut;
        private LoggerEventSvc logEventSndr;
        private IDeviceList configCheckList;
        private IList<PortItem> portList;
        private string configErrorDescription;

        /// <summary>
        /// Gets or sets the current controller.
        /// </summary>
        /// <value>
        /// The current controller.
        /// </value>
        public IDockController CurrentController { get; set; }

        /// <summary>
        /// Used for NameProperty searches.
        /// </summary>
        private int subDeviceIDCollection_index = -1;
        private int codeName_index = -1;

        /// <summary>Parameterless constructor.</summary>
        public DockItem()
        {
            MakeNew();
        }

        /// <summary>Copy constructor.</summary>
        /// <param name="inComing">The in coming.</param>
        public DockItem(DeviceItem inComing)
        {
            MakeNew();
            // The base copy must happen before SetControllerPIDVID, which reads DeviceID.
            base.Copy(inComing);
            SetControllerPIDVID();
        }

        /// <summary>Copy constructor.</summary>
        /// <param name="inComing">The in coming.</param>
        public DockItem(DockItem inComing)
        {
            MakeNew();
            Copy(inComing);
            SetControllerPIDVID();
        }

        /// <summary>Basic constructor.</summary>
        private void MakeNew()
        {
            LogOut = new LoggerEngine("IXVEVO.Vision.HW.Devices.Dock.DockItem");
            // Logger and controller events are forwarded to the base handlers, so their output
            // reaches this item's subscribers.
            LogOut.EventSender.Result += new LoggerEventHandler(base.OnResult);
            LogOut.EventSender.Notify += new LoggerEventHandler(base.OnNotify);
            LogOut.EventSender.Error += new LoggerEventHandler(base.OnError);
            LogOut.EventSender.Warning += new LoggerEventHandler(base.OnWarning);
            LogOut.EventSender.PercentageUpdate += new LoggerEventHandler(base.OnPercentageUpdate);
            logEventSndr = new LoggerEventSvc();

            base.ResultItem = new LogItem();

            CurrentController = new DockController();
            CurrentController.LogEventSender.Result += new LoggerEventHandler(base.OnResult);
            CurrentController.LogEventSender.Notify += new LoggerEventHandler(base.OnNotify);
            CurrentController.LogEventSender.Error += new LoggerEventHandler(base.OnError);
            CurrentController.LogEventSender.Warning += new LoggerEventHandler(base.OnWarning);
            CurrentController.LogEventSender.PercentageUpdate += new LoggerEventHandler(base.OnPercentageUpdate);
            logEventSndr.Notify += new LoggerEventHandler(base.OnNotify);

            base.DeviceProperties = new ItemProperties();

            portList = new List<PortItem>();

            // Clear resets the cached property indexes to -1. This must happen after
            // DeviceProperties is created, because the CodeName setter writes into it.
            Clear();
        }

        /// <summary>
        /// Clears this object.
        /// </summary>
        /// <returns></returns>
        protected void Clear()
        {
            base.Clear();
            CodeName = string.Empty;
            configCheckList = new DeviceList();
            // Clear replaces the lists rather than emptying them, so lists handed out earlier by
            // the getters keep their old contents.
            portList = new List<PortItem>();
            subDeviceIDCollection_index = -1;
            codeName_index = -1;
        }

        /// <summary>Method to copy values from another dock item.</summary>
        /// <param name="inComing">The in coming.</param>
        protected void Copy(IDockItem inComing)
        {
            base.Copy(inComing);
            CodeName = inComing.CodeName;
            // These assignments go through the setters, so ports are deep-copied and only
            // check-list entries whose SubItemOf is "Dock" are kept.
            ConfigCheckList = inComing.ConfigCheckList;
            PortList = inComing.PortList;
            // The indexes are reset because positions in the copied property collection need not
            // match this item's cached ones.
            subDeviceIDCollection_index = -1;
            codeName_index = -1;
        }

        /// <summary>
        /// Gets or sets the sub device identifier collection.
        /// </summary>
        /// <value>
        /// The sub device identifier collection.
        /// </value>
        public string[] SubDeviceIdCollection
        {
            get { return base.GetPropertyArrayByIndex(subDeviceIDCollection_index, PropertyKeys.SUB_DEVICE_ID_LIST); }
            set
            {
                // The setter returns the property's slot, which is cached for later lookups by
                // index.
                subDeviceIDCollection_index = base.SetPropertyArrayByIndex(subDeviceIDCollection_index, PropertyKeys.SUB_DEVICE_ID_LIST, value);
            }
        }

        /// <summary>
        /// Gets or sets the port list.
        /// </summary>
        /// <value>
        /// The port list.
        /// </value>
        public IList<PortItem> PortList
        {
            get { return portList; }
            set
            {
                // Each port is copied, with its own HubIDs list.
                portList = new List<PortItem>();
                foreach (PortItem p in value)
                {
                    portList.Add(new PortItem(p));
                }
            }
        }

        /// <summary>
        /// Gets or sets the configuration check list.
        /// </summary>
        /// <value>
        /// The configuration check list.
        /// </value>
        public IDeviceList ConfigCheckList
        {
            get { return configCheckList; }
            set
            {
                // Clears the existing list in place instead of replacing it, so any holder of the
                // old reference sees the filtered result.
                configCheckList.Clear();
                for (int i=0;i<value.Count;i++)
                {
                    if (((IDeviceItem)value[i]).SubItemOf == "Dock")
                    {
                        ((IDeviceItem)value[i]).LogEventSender = LogOut.EventSender;
                        configCheckList.Add(value[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the code.
        /// </summary>
        /// <value>
        /// The name of the code.
        /// </value>
        public string CodeName
        {
            get { return base.GetPropertyByIndex(codeName_index, PropertyKeys.CODE_NAME); }
            set { codeName_index = base.SetPropertyByIndex(codeName_index, PropertyKeys.CODE_NAME, value); }
        }

        /// <summary>
        /// Check for FW updates.
        /// </summary>
        public void CheckForFWUpdate()
        {
            LogOut.Dbg3(800000, "Entering CheckForFWUpdate()", 0);
        }

        /// <summary>
        /// Flash dock FW
        /// </summary>
        /// <param name="flashToolPath">The path of the flash tool.</param>
        /// <param name="versionToFlash">The fw version to flash.</param>
        /// <param name="force">if set to <c>true</c> [force].</param>
        public void FlashFW(string flashToolPath = ".", string versionToFlash = "any", bool force = false)
        {
            LogOut.Dbg3(800000, "Entering FlashFW()", 0);

            // "." is the sentinel for the default location, the per-user local application data
            // folder plus the configured Manufacturer and Product subfolders.
            if (flashToolPath == ".")
            {
                string location = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                location += @"\" + ConfigManager.GetAppSettings("Manufacturer") + @"\" + ConfigManager.GetAppSettings("Product");

                flashToolPath = location;
            }

            // The final path depends on CodeName, so CodeName must be set before flashing.
            string actualPath = DockData.GetFlashToolPath(CodeName, flashToolPath);

            ((DockController)CurrentController).FlashFW(actualPath, versionToFlash, force);
        }

        /// <summary>
        /// Runs the action.
        /// </summary>
        /// <param name="commandName">Name of the command.</param>
        /// <param name="inComingData">The in coming data.</param>
        /// <returns></returns>
        public LogItem RunAction(string commandName, object inComingData)
        {
            //Set default logging info.
            LogOut.Dbg3(800000, $"Entered RunAction()");
            LogOut.Normal(500010, $"Running Action {commandName}");

            ActionInterface ai = new ActionInterface();
            LogItem li = ai.RunAction(this, commandName, inComingData);

            // Actions that report their own result return "skip", which leaves the ResultItem
            // those actions set untouched.
            if (li.LogMessage != "skip")
            {
                base.ResultItem = li;
            }

            return (base.ResultItem);
        }

        /// <summary>
        /// Sets the controller PID VID.
        /// </summary>
        /// <returns></returns>
        internal void SetControllerPIDVID()
        {
            LogOut.Dbg3(800000, "Entered SetControllerPIDVID()");

            // Only IDs containing "pid" (in any case) are parsed. The code assumes the first '&'
            // segment holds VID_xxxx and the second PID_xxxx.
            if (base.DeviceID.ToLower().Contains("pid"))
            {
                string[] splitName = base.DeviceID.Split('&');
                string[] vidParts = splitName[0].Split('_');
                if (vidParts[1].Contains('\\'))
                {
                    // Trailing path text after a backslash is cut off. For example PID_0667\5&abc
                    // leaves 0667.
                    vidParts[1] = vidParts[1].Substring(0, vidParts[1].IndexOf('\\'));
                }
                string[] pidParts = splitName[1].Split('_');
                if (pidParts[1].Contains('\\'))
                {
                    pidParts[1] = pidParts[1].Substring(0, pidParts[1].IndexOf('\\'));
                }

                ((DockController)CurrentController).DEVICE_VID = (ushort)uint.Parse(vidParts[1], System.Globalization.NumberStyles.AllowHexSpecifier);
                ((DockController)CurrentController).DEVICE_PID = (ushort)uint.Parse(pidParts[1], System.Globalization.NumberStyles.AllowHexSpecifier);
                ((DockController)CurrentController).DEVICE_VIDa = ((DockController)CurrentController).DEVICE_VID;
                ((DockController)CurrentController).DEVICE_PIDa = ((DockController)CurrentController).DEVICE_PID;
            }
        }

        /// <summary>
        /// Gets the dock device properties.
        /// </summary>
        public void GetDeviceProperties()
        {
            LogOut.Dbg3(800000, "Entering SetDeviceProperty()");

            // Dock data is filled first, then CIM table data, and the health check runs last so it
            // sees the final Status and properties.
            FillAllDockData();
            base.UpdateDataFromCIMTable();
            HealthStatus();
            base.SendResultOut(base.ResultItem);
        }

        /// <summary>
        /// Fills the dock data.
        /// </summary>
        /// <returns></returns>
        public void FillAllDockData()
        {
            LogOut.Dbg3(800000, "Entering FillAllDockData()");
            LogOut.Dbg2(800000, $"CodeName:{CodeName}");

            switch (CodeName)
            {
                case DockData.CODENAME_ADICORA_A:
                case DockData.CODENAME_ADICORA_D:
                    // Only the Adicora models pull extra properties. Other code names add nothing
                    // here.
                    ItemProperties localItemProps = CurrentController.FillDockDataFromCIMTables(CodeName);
                    if (localItemProps != null)
                    {
                        LogOut.Dbg2(800000, "Filling for Adicora A/D");
                        foreach (PropertyItem pi in localItemProps.PropertyList)
                        {
                            base.DeviceProperties.UpdateOrAdd(pi);
                        }
                    }
                    break;
                case DockData.CODENAME_HOOK:
                case DockData.CODENAME_MJ1_MJ2:
                case DockData.CODENAME_MJ3:
                    break;
            }
        }

        /// <summary>
        /// Health check for the dock device.
        /// </summary>
        public void HealthStatus()
        {
            LogOut.Dbg3(800000, "Entered HealthStatus()");

            //Check for failures on this device's self-test.
            configErrorDescription = string.Empty;
            // configErrorDescription was just cleared, so this default message carries no detail.
            string logStatusMessage = $"healthcheck - Dock Error{configErrorDescription}";
            LogSeverity logStatusSeverity = LogSeverity.Error;
            int logCode = 600003;
            // Status must be "ok" (in any case) and ConfigManagerErrorCode must be "0". Otherwise
            // the default Error result with code 600003 is logged and Status is left unchanged.
            if ((base.Status.ToLower() == "ok") && (base.DeviceProperties.GetValueByName("ConfigManagerErrorCode") == "0"))
            {
                //Check sub-device configuration status
                if ((configCheckList != null) && (configCheckList.Count != 0) && ConfigHealthCheck())
                {
                    //// CONFIGURATION HEALTHCHECK
                    // Log Config check success.
                    logCode = 700021;
                    logStatusSeverity = LogSeverity.Normal;
                    logStatusMessage = "healthcheck";
                } else
                {
                    //If device is missing or has failed self-test, set parent status to error.
                    if ((configCheckList != null) && (configCheckList.Count != 0))
                    {
                        logCode = 600004;
                        logStatusSeverity = LogSeverity.Error;
                        base.Status = "ERROR";
                        base.ErrorDescription = $"Dock SubItem Error - {configErrorDescription}";
                        logStatusMessage = $"healthcheck - SubItem Error{configErrorDescription}";
                        //Set Config check error.
                    } else
                    {
                        logCode = 600005;
                        logStatusSeverity = LogSeverity.Error;
                        base.Status = "ERROR";
                        base.ErrorDescription = $"Dock Configuration Error - {configErrorDescription}";
                        logStatusMessage = $"healthcheck - Configuration Error{configErrorDescription}";
                        //Set Config check error.
                    }
                }
            }

            // The logged result carries this device's serialized data model. Sub-device checks
            // parse that data when this dock appears in another check list.
            base.ResultItem = LogOut.Log(logStatusSeverity, logCode, logStatusMessage,
                                                Newtonsoft.Json.JsonConvert.SerializeObject(base.ConvertToJsonModel()), typeof(DeviceDataModel),
                                                percentComplete: base.ResultItem.PercentComplete);

            // This second log replaces the ResultItem set just above, so callers see the plain
            // status summary.
            base.ResultItem = LogOut.Normal(500000, $"Dock {base.DeviceID} healthcheck result: {base.Status}"
                , base.ResultItem.PercentComplete);
        }

        /// <summary>
        /// Config health check, check for devices internal to the dock.
        /// </summary>
        /// <returns>DeviceStatus</returns>
        private bool ConfigHealthCheck()
        {
            LogOut.Dbg3(800000, "Entered ConfigHealthCheck()");

            //Check sub-devices internal to the dock for healthcheck
            base.ResultItem = LogOut.Normal(500000, "Starting healthcheck on devices internal to the dock.", base.ResultItem.PercentComplete);
            int listDeviceIndex = -1;
            bool subDeviceCheck = true;
            string combinedDeviceSubDescription = string.Empty;
            // Every expected sub-device ID is checked even after a failure, so all problems are
            // collected into configErrorDescription.
            foreach (string subDeviceID in SubDeviceIdCollection)
            {
                //Verify cross-listed devices are present.
                listDeviceIndex = configCheckList.FindFirstIndexByDeviceID(subDeviceID);
                if (listDeviceIndex != -1)
                {
                    //Perform cross-listed device healthcheck.
                    ((IDeviceItem)configCheckList[listDeviceIndex]).HealthStatus();

                    //A healthcheck result that does not report an OK status fails the subdevice.
                    bool failedHealthcheck =
                        ((IDeviceItem)configCheckList[listDeviceIndex]).ResultItem.LogMessage != "healthcheck"
                        || ((IDeviceItem)configCheckList[listDeviceIndex]).ResultItem.DataType != typeof(DeviceDataModel)
                        || !((string)((IDeviceItem)configCheckList[listDeviceIndex]).ResultItem.Data).Contains("Status\":\"OK");

                    if (failedHealthcheck)
                    {
                        //Log missing or failed cross-listed device.
                        subDeviceCheck = false;
                        combinedDeviceSubDescription = $"Subdevice: {((IDeviceItem)configCheckList[listDeviceIndex]).DeviceID} health status is: {((IDeviceItem)configCheckList[listDeviceIndex]).Status}!";
                        configErrorDescription += $"\r\n{combinedDeviceSubDescription}";
                        base.ResultItem = LogOut.Warn(600010, $"{combinedDeviceSubDescription}", base.ResultItem.PercentComplete);
                    }
                } else
                {
                    //Log missing cross-listed device.
                    subDeviceCheck = false;
                    combinedDeviceSubDescription = $"Expected device:{subDeviceID} was not found!";
                    configErrorDescription += $"\r\n{combinedDeviceSubDescription}";
                    base.ResultItem = LogOut.Warn(600006, $"{combinedDeviceSubDescription}", base.ResultItem.PercentComplete);
                }
            }

            base.ResultItem = LogOut.Normal(500000, "Ending healthcheck on devices internal to the dock."
                                            , base.ResultItem.PercentComplete);

            //Combine the results.
            return (subDeviceCheck);
        }

        /// <summary>
        /// Initializes this dock instance.
        /// </summary>
        public void Initialize()
        {
            LogOut.Dbg3(800000, "Entering Initialize()");
        }

        /// <summary>
        /// Finds the index of port by name.
        /// </summary>
        /// <param name="inComingPortName">Name of the in coming port.</param>
        /// <returns></returns>
        public int FindIndexOfPortByName(string inComingPortName)
        {
            // Linear scan by exact, case-sensitive name. Returns the first match, or -1.
            int retVal = 0;
            bool found = false;
            while (!found && retVal < portList.Count)
            {
                if (portList[retVal].Name == inComingPortName)
                {
                    found = true;
                } else
                {
                    retVal++;
                }
            }

            if (!found)
            {
                retVal = -1;
            }

            return (retVal);
        }

    }
}

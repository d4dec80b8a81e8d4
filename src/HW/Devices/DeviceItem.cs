using IXVEVO.Vision.HW.PCim;
using IXVEVO.Vision.HW.SetupDI;
using IXVEVO.Vision.Models.DNA;
using IXVEVO.Vision.Utils.Logging;
using Newtonsoft.Json;

namespace IXVEVO.Vision.HW.Devices
{
    /// <summary>The generic device that the device types build on.</summary>
    public class DeviceItem : IDeviceItem, IListDevice
    {
        private ILogger LogOut;

        /// <summary>Parameterless constructor.</summary>
        public DeviceItem()
        {
            LogOut = new LoggerEngine("IXVEVO.Vision.HW.Devices.DeviceItem");
            LogOut.EventSender.Result += new LoggerEventHandler(OnResult);
            LogOut.EventSender.Notify += new LoggerEventHandler(OnNotify);
            LogOut.EventSender.Error += new LoggerEventHandler(OnError);
            LogOut.EventSender.Warning += new LoggerEventHandler(OnWarning);
            LogOut.EventSender.PercentageUpdate += new LoggerEventHandler(OnPercentageUpdate);
            LogEventSender = new LoggerEventSvc();
            Clear();
        }

        /// <summary>Gets or sets the device identifier.</summary>
        public string DeviceID { get; set; }

        /// <summary>Gets or sets the status.</summary>
        public string Status { get; set; }

        /// <summary>Gets or sets the error description.</summary>
        public string ErrorDescription { get; set; }

        /// <summary>Gets or sets the kind of device this one is a sub-item of, such as "Dock".</summary>
        public string SubItemOf { get; set; }

        /// <summary>Gets or sets the device properties.</summary>
        public ItemProperties DeviceProperties { get; set; }

        /// <summary>Gets or sets the last result.</summary>
        public LogItem ResultItem { get; set; }

        /// <summary>Gets or sets the events that this device's messages go out on.</summary>
        public LoggerEventSvc LogEventSender { get; set; }

        /// <summary>
        /// Clears this object.
        /// </summary>
        protected void Clear()
        {
            DeviceID = string.Empty;
            Status = string.Empty;
            ErrorDescription = string.Empty;
            SubItemOf = string.Empty;
            DeviceProperties = new ItemProperties();
            ResultItem = new LogItem();
        }

        /// <summary>Method to copy values from another device, with a copy of its properties.</summary>
        /// <param name="inComing">The in coming.</param>
        protected void Copy(IDeviceItem inComing)
        {
            DeviceID = inComing.DeviceID;
            Status = inComing.Status;
            ErrorDescription = inComing.ErrorDescription;
            SubItemOf = inComing.SubItemOf;
            DeviceProperties = new ItemProperties();
            foreach (PropertyItem pi in inComing.DeviceProperties.PropertyList)
            {
                DeviceProperties.UpdateOrAdd(pi);
            }
        }

        /// <summary>
        /// Finds a property: the cached index when it still holds the key, else the key by name.
        /// </summary>
        /// <returns>The property's position, or -1.</returns>
        private int FindPropertyIndex(int index, string key)
        {
            int retVal = index;
            if (retVal < 0 || retVal >= DeviceProperties.PropertyList.Count || DeviceProperties.PropertyList[retVal].Name != key)
            {
                retVal = DeviceProperties.PropertyList.FindIndex(p => p.Name == key);
            }

            return (retVal);
        }

        /// <summary>Gets a property's value as text.</summary>
        /// <param name="index">The cached position of the key, or -1.</param>
        /// <param name="key">The key.</param>
        /// <returns>The value, or null when the key is missing.</returns>
        protected string GetPropertyByIndex(int index, string key)
        {
            int position = FindPropertyIndex(index, key);
            return (position == -1 ? null : (string)DeviceProperties.PropertyList[position].Value);
        }

        /// <summary>Sets a property's value, adding the key when it is missing.</summary>
        /// <param name="index">The cached position of the key, or -1.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns>The property's position.</returns>
        protected int SetPropertyByIndex(int index, string key, object value)
        {
            int retVal = FindPropertyIndex(index, key);
            if (retVal == -1)
            {
                DeviceProperties.PropertyList.Add(new PropertyItem(key, value));
                retVal = DeviceProperties.PropertyList.Count - 1;
            } else
            {
                DeviceProperties.PropertyList[retVal].Value = value;
            }

            return (retVal);
        }

        /// <summary>Gets a property's array value.</summary>
        /// <param name="index">The cached position of the key, or -1.</param>
        /// <param name="key">The key.</param>
        /// <returns>The array, empty when the key is missing.</returns>
        protected string[] GetPropertyArrayByIndex(int index, string key)
        {
            int position = FindPropertyIndex(index, key);
            return (position == -1 ? new string[0] : (string[])DeviceProperties.PropertyList[position].Value);
        }

        /// <summary>Sets a property's array value, adding the key when it is missing.</summary>
        /// <returns>The property's position.</returns>
        protected int SetPropertyArrayByIndex(int index, string key, string[] value)
        {
            return (SetPropertyByIndex(index, key, value));
        }

        /// <summary>Passes a result on to LogEventSender.</summary>
        protected void OnResult(object sender, LogItem inComing)
        {
            LogEventSender.OnResult(sender, inComing);
        }

        /// <summary>Passes a notification on to LogEventSender.</summary>
        protected void OnNotify(object sender, LogItem inComing)
        {
            LogEventSender.OnNotify(sender, inComing);
        }

        /// <summary>Passes an error on to LogEventSender.</summary>
        protected void OnError(object sender, LogItem inComing)
        {
            LogEventSender.OnError(sender, inComing);
        }

        /// <summary>Passes a warning on to LogEventSender.</summary>
        protected void OnWarning(object sender, LogItem inComing)
        {
            LogEventSender.OnWarning(sender, inComing);
        }

        /// <summary>Passes a percentage update on to LogEventSender.</summary>
        protected void OnPercentageUpdate(object sender, LogItem inComing)
        {
            LogEventSender.OnPercentageUpdate(sender, inComing);
        }

        /// <summary>Sends a result out on LogEventSender.</summary>
        /// <param name="inComing">The result.</param>
        protected void SendResultOut(LogItem inComing)
        {
            LogEventSender.OnResult(this, inComing);
        }

        /// <summary>Converts this device to its JSON data model.</summary>
        public DeviceDataModel ConvertToJsonModel()
        {
            DeviceDataModel retVal = new DeviceDataModel();
            retVal.DeviceID = DeviceID;
            retVal.Status = Status;
            retVal.ErrorDescription = ErrorDescription;
            return (retVal);
        }

        /// <summary>
        /// Health check for the device: Normal when Status is OK, else Error. The result carries
        /// the device's JSON data model.
        /// </summary>
        public void HealthStatus()
        {
            LogOut.Dbg3(800000, "Entered HealthStatus()");

            LogSeverity logStatusSeverity = LogSeverity.Error;
            int logCode = 600002;
            if (Status.ToLower() == "ok")
            {
                logStatusSeverity = LogSeverity.Normal;
                logCode = 700020;
            }

            ResultItem = LogOut.Log(logStatusSeverity, logCode, "healthcheck",
                                    JsonConvert.SerializeObject(ConvertToJsonModel()), typeof(DeviceDataModel),
                                    percentComplete: ResultItem.PercentComplete);
        }

        /// <summary>
        /// Fills DeviceProperties and Status from this device's Win32_PnPEntity row.
        /// </summary>
        public void UpdateDataFromCIMTable()
        {
            LogOut.Dbg3(800000, "Entered UpdateDataFromCIMTable()");

            ItemProperties cimProperties = CimQuery.GetFirstInstanceProperties("Win32_PnPEntity", "DeviceID", DeviceID);
            if (cimProperties == null)
            {
                LogOut.Warn(600007, $"No Win32_PnPEntity row for device {DeviceID}");
            } else
            {
                foreach (PropertyItem pi in cimProperties.PropertyList)
                {
                    DeviceProperties.UpdateOrAdd(pi);
                }
                Status = cimProperties.GetValueByName("Status");
            }
        }
    }
}

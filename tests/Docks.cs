using System.Collections.Generic;
using IXVEVO.Vision.HW.PCim;
using IXVEVO.Vision.HW.SetupDI;
using IXVEVO.Vision.Utils.Logging;

namespace IXVEVO.Vision.HW.Devices.Dock.Tests
{
    /// <summary>Builds docks as the host program does, and records what their events carry.</summary>
    internal static class Docks
    {
        public const string HOOK_ID = @"USB\VID_03F0&PID_0667\SN1";

        /// <summary>A dock from a plain device, with its code name, sub-devices and their IDs.</summary>
        public static DockItem Make(string deviceID, string[] subDeviceIDs, params DeviceItem[] subDevices)
        {
            DockItem retVal = new DockItem(new DeviceItem { DeviceID = deviceID });
            retVal.CodeName = DockData.GetDockCodeNameFromID(deviceID);
            DeviceList checkList = new DeviceList();
            checkList.AddRange(subDevices);
            retVal.ConfigCheckList = checkList;
            retVal.SubDeviceIdCollection = subDeviceIDs;
            return (retVal);
        }

        /// <summary>A dock whose own status is OK, as its CIM row would set it.</summary>
        public static DockItem MakeHealthy(string[] subDeviceIDs, params DeviceItem[] subDevices)
        {
            DockItem retVal = Make(HOOK_ID, subDeviceIDs, subDevices);
            retVal.Status = "OK";
            retVal.DeviceProperties.UpdateOrAdd(new PropertyItem("ConfigManagerErrorCode", "0"));
            return (retVal);
        }

        public static DeviceItem Sub(string deviceID, string status)
        {
            return (new DeviceItem { DeviceID = deviceID, Status = status, SubItemOf = "Dock" });
        }

        /// <summary>Records every item on the device's LogEventSender, each with its event's name.</summary>
        public static List<(string Event, LogItem Item)> Listen(IDeviceItem device)
        {
            List<(string, LogItem)> retVal = new List<(string, LogItem)>();
            device.LogEventSender.Result += (s, i) => retVal.Add(("Result", i));
            device.LogEventSender.Notify += (s, i) => retVal.Add(("Notify", i));
            device.LogEventSender.Error += (s, i) => retVal.Add(("Error", i));
            device.LogEventSender.Warning += (s, i) => retVal.Add(("Warning", i));
            device.LogEventSender.PercentageUpdate += (s, i) => retVal.Add(("PercentageUpdate", i));
            return (retVal);
        }

        public static List<string> Codes(List<(string Event, LogItem Item)> events)
        {
            return (events.ConvertAll(e => e.Item.ReturnCode));
        }
    }
}

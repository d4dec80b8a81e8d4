/*
 * Checks that the first ID names a dock, builds a DockItem with its code name and a check list of
 * sub-devices, then gets its properties and runs the named action with any further arguments as
 * its data. Each event on the dock's LogEventSender is printed as it is raised, and the action's
 * returned item is printed last.
 */
using System;
using System.Linq;
using IXVEVO.Vision.HW.Devices;
using IXVEVO.Vision.HW.Devices.Dock;
using IXVEVO.Vision.HW.SetupDI;
using IXVEVO.Vision.Utils.Logging;

namespace IXVEVO.Vision.Example
{
    /// <summary>
    /// Does the host program's part: builds a dock and its sub-devices from their IDs, prints every
    /// event of the dock, gets its properties and runs one action on it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exit code 2 marks a usage error, 1 a device that is not a dock, and 0 a finished run
            // whatever the action's severity.
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: <dock DeviceID> <sub-device IDs, comma-separated, or -> <action> [action data ...]");
                return (2);
            }

            DeviceItem device = new DeviceItem { DeviceID = args[0] };
            if (!DockData.IsDock(device))
            {
                Console.WriteLine($"{device.DeviceID} is not a dock.");
                return (1);
            }

            DockItem dock = new DockItem(device);
            dock.CodeName = DockData.GetDockCodeNameFromID(device.DeviceID);
            // Subscribed before the sub-devices are filled, so none of their messages are missed.
            Print(dock.LogEventSender);

            // A lone "-" gives no sub-devices; "A,B" gives two check-list items, each marked as a
            // sub-item of "Dock".
            string[] subDeviceIDs = args[1] == "-" ? new string[0] : args[1].Split(',');
            DeviceList checkList = new DeviceList();
            foreach (string subDeviceID in subDeviceIDs)
            {
                checkList.Add(new DeviceItem { DeviceID = subDeviceID, SubItemOf = "Dock" });
            }
            dock.ConfigCheckList = checkList;
            dock.SubDeviceIdCollection = subDeviceIDs;
            // Filled once in the check list, so that their messages go out on the dock's events.
            foreach (DeviceItem subDevice in dock.ConfigCheckList)
            {
                subDevice.UpdateDataFromCIMTable();
            }

            dock.GetDeviceProperties();
            // With exactly three arguments the action data is null; otherwise the arguments from
            // the fourth on are passed, so "act x y" gives {"x","y"}.
            LogItem result = dock.RunAction(args[2], args.Length > 3 ? args.Skip(3).ToArray() : null);
            Console.WriteLine($"RunAction {args[2]}: {result.Severity} {result.ReturnCode} {result.LogMessage}");
            return (0);
        }

        private static void Print(LoggerEventSvc events)
        {
            events.Result += (s, i) => Print("Result", i);
            events.Notify += (s, i) => Print("Notify", i);
            events.Error += (s, i) => Print("Error", i);
            events.Warning += (s, i) => Print("Warning", i);
            events.PercentageUpdate += (s, i) => Print("PercentageUpdate", i);
        }

        /// <summary>
        /// Writes one line per item: event name, severity, return code and message.
        /// </summary>
        private static void Print(string eventName, LogItem inComing)
        {
            Console.WriteLine($"{eventName} {inComing.Severity} {inComing.ReturnCode} {inComing.LogMessage}");
        }
    }
}

/*
 * Exercises the dock model without CIM. It checks DockData lookups by device ID and code name, and
 * that the DockItem copy constructor keeps the device, controller, ports and check list. It also
 * covers the return-code sequences HealthStatus emits for each unhealthy case, how RunAction
 * splits dock commands from the base class, and PortItem hub-list editing. Docks builds every
 * dock, and Listen records the events in the order they are raised.
 */
using System.Collections.Generic;
using System.Linq;
using IXVEVO.Vision.HW.Cntrl.Dock;
using IXVEVO.Vision.Models.DNA;
using IXVEVO.Vision.Utils.Logging;
using Xunit;

namespace IXVEVO.Vision.HW.Devices.Dock.Tests
{
    public class DockTests
    {
        [Fact]
        public void DockDataKnowsDocksByIdAndTheirFlashTools()
        {
            Assert.Equal(DockData.CODENAME_HOOK, DockData.GetDockCodeNameFromID(Docks.HOOK_ID));
            Assert.True(DockData.IsDock(new DeviceItem { DeviceID = Docks.HOOK_ID }));
            // An ID with an extra &MI_00 part after the PID maps to no code name, and the result
            // is an empty string rather than null.
            Assert.Equal("", DockData.GetDockCodeNameFromID(@"USB\VID_03F0&PID_0667&MI_00\SN1"));
            Assert.False(DockData.IsDock(new DeviceItem { DeviceID = @"USB\VID_1234&PID_5678\SN1" }));

            // The tool path is the given folder joined with a tool name chosen per code name.
            Assert.Equal(@"tools\hptbdg2", DockData.GetFlashToolPath(DockData.CODENAME_HOOK, "tools"));
            Assert.Equal(@"tools\hpuudg2", DockData.GetFlashToolPath(DockData.CODENAME_ADICORA_D, "tools"));
            Assert.Equal(@"tools\hpucdg5", DockData.GetFlashToolPath(DockData.CODENAME_ADICORA_A, "tools"));
            Assert.Equal(@"tools\hpsuctd", DockData.GetFlashToolPath(DockData.CODENAME_ROSITA, "tools"));
            // Fox has no tool name, so the folder comes back unchanged.
            Assert.Equal("tools", DockData.GetFlashToolPath(DockData.CODENAME_FOX, "tools"));
        }

        [Fact]
        public void CopyConstructorsCarryTheDevice()
        {
            // The fourth argument ends up in the check list next to SUB1, although it has no
            // SubItemOf and its ID is not in SubDeviceIdCollection.
            DockItem fromDevice = Docks.Make(Docks.HOOK_ID, new[] { "SUB1" }, Docks.Sub("SUB1", "OK"), new DeviceItem { DeviceID = "OTHER" });
            DockController controller = (DockController)fromDevice.CurrentController;
            Assert.Equal(Docks.HOOK_ID, fromDevice.DeviceID);
            // VID and PID are read as hex from the device ID: VID_03F0 gives 0x03F0 and PID_0667
            // gives 0x0667, and the PIDa field carries the same value.
            Assert.Equal(0x03F0, controller.DEVICE_VID);
            Assert.Equal(0x0667, controller.DEVICE_PID);
            Assert.Equal(0x0667, controller.DEVICE_PIDa);
            // The ports are set after construction, so the copy has to take them from the source
            // dock.
            fromDevice.PortList = new List<PortItem> { new PortItem { Name = "USB1" } };

            DockItem copy = new DockItem(fromDevice);

            Assert.Equal(DockData.CODENAME_HOOK, copy.CodeName);
            Assert.Equal(new[] { "SUB1" }, copy.SubDeviceIdCollection);
            Assert.Equal("USB1", copy.PortList.Single().Name);
            // The ports, their hub lists and the check list are new objects in the copy, so
            // editing one dock leaves the other as it was.
            Assert.NotSame(fromDevice.PortList[0], copy.PortList[0]);
            Assert.NotSame(fromDevice.PortList[0].HubIDs, copy.PortList[0].HubIDs);
            Assert.NotSame(fromDevice.ConfigCheckList, copy.ConfigCheckList);
            // Only SUB1 survives in the copy's check list, even though the source list also holds
            // OTHER.
            Assert.Equal("SUB1", copy.ConfigCheckList.Single().DeviceID);
            Assert.Equal(0x03F0, ((DockController)copy.CurrentController).DEVICE_VIDa);
        }

        [Fact]
        public void HealthyDockPassesTheHealthCheck()
        {
            // MakeHealthy gives the dock status OK and ConfigManagerErrorCode 0, the state a clean
            // CIM row would leave.
            DockItem dock = Docks.MakeHealthy(new[] { "SUB1" }, Docks.Sub("SUB1", "OK"));
            var events = Docks.Listen(dock);

            LogItem result = dock.RunAction("HealthStatus", null);

            List<string> codes = Docks.Codes(events);
            Assert.Contains("700020", codes);
            // Exactly one 700021 event is expected. It carries the dock's DeviceDataModel as a
            // JSON string in Data, with the type recorded in DataType.
            LogItem check = events.Single(e => e.Item.ReturnCode == "700021").Item;
            Assert.Equal("healthcheck", check.LogMessage);
            Assert.Equal(typeof(DeviceDataModel), check.DataType);
            Assert.Contains("\"Status\":\"OK\"", (string)check.Data);
            Assert.Equal($"Dock {Docks.HOOK_ID} healthcheck result: OK", result.LogMessage);
            Assert.Equal("OK", dock.Status);
        }

        [Fact]
        public void UnhealthyDocksReportWhy()
        {
            // SUB2 is expected but absent from the check list, which gives 600006 then 600004 and
            // a warning naming SUB2. The status is uppercase ERROR, unlike the Error that CIM data
            // sets.
            DockItem missing = Docks.MakeHealthy(new[] { "SUB1", "SUB2" }, Docks.Sub("SUB1", "OK"));
            var events = Docks.Listen(missing);
            missing.HealthStatus();
            Assert.Equal(new[] { "600006", "600004" }, Docks.Codes(events).Where(c => c.StartsWith("6")));
            Assert.Contains(events, e => e.Event == "Warning" && e.Item.LogMessage.Contains("SUB2"));
            Assert.Equal("ERROR", missing.Status);

            // A listed sub-device whose status is Error gives 600002, then 600010, then 600004.
            DockItem failedSub = Docks.MakeHealthy(new[] { "SUB1" }, Docks.Sub("SUB1", "Error"));
            events = Docks.Listen(failedSub);
            failedSub.HealthStatus();
            Assert.Equal(new[] { "600002", "600010", "600004" }, Docks.Codes(events).Where(c => c.StartsWith("6")));

            DockItem failedDock = Docks.Make("SUBDOCK", new string[0]);
            failedDock.SubItemOf = "Dock";
            // When the failing sub-device is itself a DockItem, 600003 takes the place of 600002.
            DockItem withFailedDock = Docks.MakeHealthy(new[] { "SUBDOCK" }, failedDock);
            events = Docks.Listen(withFailedDock);
            withFailedDock.HealthStatus();
            Assert.Equal(new[] { "600003", "600010", "600004" }, Docks.Codes(events).Where(c => c.StartsWith("6")));

            // With no expected IDs and no sub-devices, the check raises Error 600005 and sets
            // ERROR.
            DockItem noCheckList = Docks.MakeHealthy(new string[0]);
            events = Docks.Listen(noCheckList);
            noCheckList.HealthStatus();
            Assert.Contains(events, e => e.Event == "Error" && e.Item.ReturnCode == "600005");
            Assert.Equal("ERROR", noCheckList.Status);

            // Make skips the OK status that MakeHealthy sets, so the dock's own status Degraded
            // gives 600003 and suppresses 700020.
            DockItem notOk = Docks.Make(Docks.HOOK_ID, new[] { "SUB1" }, Docks.Sub("SUB1", "OK"));
            notOk.Status = "Degraded";
            events = Docks.Listen(notOk);
            notOk.HealthStatus();
            Assert.Contains("600003", Docks.Codes(events));
            Assert.DoesNotContain("700020", Docks.Codes(events));
        }

        [Fact]
        public void RunActionLogsDockCommandsAndPassesOthersToTheBase()
        {
            DockItem dock = Docks.Make(Docks.HOOK_ID, new string[0]);
            var events = Docks.Listen(dock);

            // Dock commands log an entry message whether they come through RunAction or a direct
            // call such as Initialize.
            dock.RunAction("CheckForFWUpdate", null);
            dock.Initialize();
            Assert.Contains(events, e => e.Item.LogMessage == "Entering CheckForFWUpdate()");
            Assert.Contains(events, e => e.Item.LogMessage == "Entering Initialize()");

            // An action the dock does not handle goes to the base class. That returns a Warning
            // Result with code 800000, whose message starts with the class name, and stores that
            // same object in ResultItem.
            LogItem result = dock.RunAction("Reboot", null);
            Assert.StartsWith("Running DockItem ", result.LogMessage);
            Assert.Equal("800000", result.ReturnCode);
            Assert.Equal(LogSeverity.Warning, result.Severity);
            Assert.Same(result, dock.ResultItem);
        }

        [Fact]
        public void PortsKeepTheirHubIds()
        {
            // The port name is the part of AttributeName after the colon, and DefaultValue is read
            // as a comma-separated hub list.
            PortItem port = new PortItem(new DeviceAttribute { AttributeName = "Dock:USB1", DefaultValue = "HUB_A,HUB_B" });
            Assert.Equal("USB1", port.Name);
            Assert.Equal(new[] { "HUB_A", "HUB_B" }, port.HubIDs);

            // Appending skips empty entries and any ID already present in another case, so hub_a
            // leaves HUB_A as it is.
            port.AppendToHubList("HUB_C,,hub_a");
            Assert.Equal(new[] { "HUB_A", "HUB_B", "HUB_C" }, port.HubIDs);
            // A leading minus removes the ID ignoring case, and removing an ID that is not listed,
            // such as HUB_X, changes nothing.
            port.AppendToHubList("-hub_b,-HUB_X");
            Assert.Equal(new[] { "HUB_A", "HUB_C" }, port.HubIDs);
            // Hub lookup ignores case and returns the port's name, or an empty string when the hub
            // is not listed.
            Assert.Equal("USB1", port.IdInHubList("hub_c"));
            Assert.Equal("", port.IdInHubList("HUB_B"));

            DockItem dock = new DockItem();
            dock.PortList = new List<PortItem> { new PortItem { Name = "USB0" }, port };
            Assert.Equal(1, dock.FindIndexOfPortByName("USB1"));
            // Port lookup by name is case-sensitive and returns -1 when no port matches.
            Assert.Equal(-1, dock.FindIndexOfPortByName("usb1"));
        }
    }
}

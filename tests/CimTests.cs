/*
 * Checks how DockItem.GetDeviceProperties uses a CIM snapshot. Each test writes a JSON document
 * with Win32_PnPEntity and IXVEVO_DockInfo rows to a temp file and points CIM_DATA at it. It then
 * builds a dock with the Docks helpers, records its log events, and asserts on the dock's status,
 * its properties and the codes it reports.
 */
using System;
using System.IO;
using System.Linq;
using IXVEVO.Vision.Utils.Logging;
using Xunit;

namespace IXVEVO.Vision.HW.Devices.Dock.Tests
{
    /// <summary>These tests set CIM_DATA, so they stay in this one class, which xunit runs in sequence.</summary>
    public class CimTests
    {
        /// <summary>
        /// Matches the second PnP row of the first test and has no row at all in the second test's
        /// data.
        /// </summary>
        private const string ADICORA_A_ID = @"USB\VID_03F0&PID_046B\SN2";

        private static void UseCimData(string json)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, json);
            // The variable is process-wide, so whatever the last call set is what every dock built
            // afterwards reads.
            Environment.SetEnvironmentVariable("CIM_DATA", path);
        }

        [Fact]
        public void GetDevicePropertiesFillsTheDockFromCimAndChecksIt()
        {
            // The Hook PnP row with status Error is also present, so this test also shows that
            // only the row whose DeviceID equals the dock's ID sets the dock's status. The
            // firmware row is picked by the code name derived from the ID, here Adicora-A rather
            // than Hook.
            UseCimData(@"{
                ""Win32_PnPEntity"": [
                    { ""DeviceID"": ""USB\\VID_03F0&PID_0667\\SN1"", ""Status"": ""Error"", ""ConfigManagerErrorCode"": 10 },
                    { ""DeviceID"": ""USB\\VID_03F0&PID_046B\\SN2"", ""Status"": ""OK"", ""ConfigManagerErrorCode"": 0 }
                ],
                ""IXVEVO_DockInfo"": [
                    { ""CodeName"": ""Hook"", ""FirmwareVersion"": ""0.1"" },
                    { ""CodeName"": ""Adicora-A"", ""FirmwareVersion"": ""2.4.1"" }
                ]
            }");
            DockItem dock = Docks.Make(ADICORA_A_ID, new[] { "SUB1" }, Docks.Sub("SUB1", "OK"));
            var events = Docks.Listen(dock);

            dock.GetDeviceProperties();

            Assert.Equal("2.4.1", dock.DeviceProperties.GetValueByName("FirmwareVersion"));
            Assert.Equal("OK", dock.Status);
            Assert.Contains("700021", Docks.Codes(events));
            // The Result message names the dock by its full device ID.
            Assert.Equal($"Dock {ADICORA_A_ID} healthcheck result: OK", events.Single(e => e.Event == "Result").Item.LogMessage);
        }

        [Fact]
        public void GetDevicePropertiesReportsADockThatIsNotOk()
        {
            // The data has only the Hook row, with status Error, and no dock-info rows.
            UseCimData(@"{ ""Win32_PnPEntity"": [ { ""DeviceID"": ""USB\\VID_03F0&PID_0667\\SN1"", ""Status"": ""Error"", ""ConfigManagerErrorCode"": 10 } ] }");
            DockItem erroring = Docks.Make(Docks.HOOK_ID, new[] { "SUB1" }, Docks.Sub("SUB1", "OK"));
            var events = Docks.Listen(erroring);
            erroring.GetDeviceProperties();
            Assert.Equal("Error", erroring.Status);
            Assert.Contains(events, e => e.Event == "Error" && e.Item.ReturnCode == "600003");
            // Result stays the final event even after an error is raised.
            Assert.Equal("Result", events.Last().Event);

            // This ID has no PnP row here, so the dock gets a warning naming it, a Normal-severity
            // Result and no FirmwareVersion.
            DockItem absent = Docks.Make(ADICORA_A_ID, new[] { "SUB1" }, Docks.Sub("SUB1", "OK"));
            events = Docks.Listen(absent);
            absent.GetDeviceProperties();
            Assert.Contains(events, e => e.Event == "Warning" && e.Item.LogMessage.Contains(ADICORA_A_ID));
            Assert.Equal(LogSeverity.Normal, events.Single(e => e.Event == "Result").Item.Severity);
            Assert.Null(absent.DeviceProperties.GetValueByName("FirmwareVersion"));
        }
    }
}

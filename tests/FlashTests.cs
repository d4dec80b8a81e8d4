/*
 * Drives the FlashFW action of a Hook dock, whose arguments are the tool folder, the firmware
 * version and a force flag. One test runs hptbdg2 from the repository's stubs folder and checks
 * the Notify event that reports its exit code and output. The other checks the Error raised when
 * the tool is missing, both for a given folder and for null arguments, which fall back to
 * LocalApplicationData.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace IXVEVO.Vision.HW.Devices.Dock.Tests
{
    public class FlashTests
    {
        /// <summary>The repository's stubs/ folder, which holds the flash tool stand-in.</summary>
        private static string StubsFolder()
        {
            DirectoryInfo folder = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test binary folder until a stubs folder containing hptbdg2 is
            // found.
            while (!File.Exists(Path.Combine(folder.FullName, "stubs", "hptbdg2")))
            {
                folder = folder.Parent;
            }
            return (Path.Combine(folder.FullName, "stubs"));
        }

        [Fact]
        public void FlashRunsTheDocksToolAndReportsItsOutput()
        {
            DockItem dock = Docks.Make(Docks.HOOK_ID, new string[0]);
            var events = Docks.Listen(dock);

            // The force argument is the string true, which the tool's printed output shows as
            // True.
            dock.RunAction("FlashFW", new[] { StubsFolder(), "1.2.3", "true" });

            // Exactly one event reports the process exit, and it carries both the exit code and
            // the tool's output.
            var flashed = events.Single(e => e.Item.LogMessage.Contains("exited with code"));
            Assert.Equal("Notify", flashed.Event);
            Assert.Contains("exited with code 0", flashed.Item.LogMessage);
            Assert.Contains("hptbdg2: flashing firmware 1.2.3, force True", flashed.Item.LogMessage);
        }

        [Fact]
        public void FlashWithoutTheToolReportsThePath()
        {
            DockItem dock = Docks.Make(Docks.HOOK_ID, new string[0]);
            var events = Docks.Listen(dock);
            // This folder is never created, so the tool cannot be found there.
            string folder = Path.Combine(Path.GetTempPath(), "no-flash-tool");

            dock.RunAction("FlashFW", new[] { folder, "1.2.3", "false" });
            // The error message names the full tool path, the folder joined with hptbdg2.
            Assert.Contains(events, e => e.Event == "Error" && e.Item.LogMessage.Contains(Path.Combine(folder, "hptbdg2")));

            // Clearing the list makes the next assertion see only events from the run with null
            // arguments.
            events.Clear();
            dock.RunAction("FlashFW", null);
            string defaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            Assert.Contains(events, e => e.Event == "Error" && e.Item.LogMessage.Contains(defaultFolder) && e.Item.LogMessage.EndsWith("hptbdg2"));
        }
    }
}

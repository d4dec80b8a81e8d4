using System.Diagnostics;
using System.IO;
using IXVEVO.Vision.HW.Devices.Dock;
using IXVEVO.Vision.HW.PCim;
using IXVEVO.Vision.Utils.Logging;

namespace IXVEVO.Vision.HW.Cntrl.Dock
{
    /// <summary>
    /// The controller of a dock: its USB IDs, its CIM table and its firmware flash tool.
    /// </summary>
    public class DockController : IDockController
    {
        /// <summary>The CIM table that holds a row of dock data per code name.</summary>
        public const string DOCK_CIM_TABLE = "IXVEVO_DockInfo";

        private ILogger LogOut = new LoggerEngine("IXVEVO.Vision.HW.Cntrl.Dock.DockController");

        public ushort DEVICE_VID { get; set; }
        public ushort DEVICE_PID { get; set; }
        public ushort DEVICE_VIDa { get; set; }
        public ushort DEVICE_PIDa { get; set; }

        /// <summary>Gets the events that the controller's messages go out on.</summary>
        public LoggerEventSvc LogEventSender
        {
            get { return LogOut.EventSender; }
        }

        /// <summary>Gets the dock's properties from the dock CIM table.</summary>
        /// <param name="codeName">The dock's code name.</param>
        /// <returns>The properties, or null when the table has no row for the code name.</returns>
        public ItemProperties FillDockDataFromCIMTables(string codeName)
        {
            LogOut.Dbg3(800000, "Entered FillDockDataFromCIMTables()");
            return (CimQuery.GetFirstInstanceProperties(DOCK_CIM_TABLE, PropertyKeys.CODE_NAME, codeName));
        }

        /// <summary>
        /// Runs the flash tool with the version and the force flag, and logs its output and exit code.
        /// </summary>
        /// <param name="flashToolPath">The path of the flash tool, with '\' separators.</param>
        /// <param name="versionToFlash">The fw version to flash.</param>
        /// <param name="force">if set to <c>true</c> [force].</param>
        public void FlashFW(string flashToolPath, string versionToFlash, bool force)
        {
            LogOut.Dbg3(800000, "Entered FlashFW()");

            string toolPath = flashToolPath.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(toolPath))
            {
                LogOut.Log(LogSeverity.Error, 600020, $"Flash tool not found: {toolPath}");
                return;
            }

            ProcessStartInfo startInfo = new ProcessStartInfo(toolPath);
            startInfo.ArgumentList.Add(versionToFlash);
            startInfo.ArgumentList.Add(force.ToString());
            startInfo.RedirectStandardOutput = true;
            using (Process tool = Process.Start(startInfo))
            {
                string output = tool.StandardOutput.ReadToEnd();
                tool.WaitForExit();
                LogOut.Log(tool.ExitCode == 0 ? LogSeverity.Normal : LogSeverity.Error, tool.ExitCode == 0 ? 700022 : 600021,
                           $"Flash tool {toolPath} exited with code {tool.ExitCode}: {output.Trim()}");
            }
        }
    }
}

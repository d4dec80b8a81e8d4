/*
 * Maps raw device-ID strings to dock code names and code names to flash-tool folders, and holds
 * shared key and return-code constants. GetDockCodeNameFromID does the recognition, and IsDock
 * treats any non-empty code name as proof of a dock. DockItem later stores the code name and
 * passes it to GetFlashToolPath when it flashes firmware.
 */
using System;
using System.Linq;
using IXVEVO.Vision.HW.SetupDI;
using IXVEVO.Vision.Utils.MgrCnfg;
using IXVEVO.Vision.Utils.Logging;
using IXVEVO.Vision.HW.Cntrl;
using IXVEVO.Vision.HW.PCim;
using IXVEVO.Vision.HW.Cntrl.Dock;
using IXVEVO.Vision.Models.DNA;

namespace IXVEVO.Vision.HW.Devices.Dock
{
    /// <summary>
    /// Some constant data items.
    /// </summary>
    public static class DockData
    {
        /// <summary>
        /// These names are the only values GetDockCodeNameFromID returns besides the empty string;
        /// just Hook, Adicora-D, Adicora-A and Rosita get a tool subfolder below.
        /// </summary>
        public const string CODENAME_TRUMP = "Trump";
        public const string CODENAME_HOOK = "Hook";
        public const string CODENAME_MJ1_MJ2 = "MJ1-MJ2";
        public const string CODENAME_MJ3 = "MJ3";
        public const string CODENAME_ADICORA_A = "Adicora-A";
        public const string CODENAME_ADICORA_D = "Adicora-D";
        public const string CODENAME_FOX = "Fox2";
        public const string CODENAME_GONZO = "Gonzo2";
        public const string CODENAME_ROSITA = "Rosita";

        /// <summary>Finds the dock flash tool by code name.</summary>
        /// <param name="codeName">Name of the code.</param>
        /// <param name="startingPath">The starting path.</param>
        /// <returns></returns>
        public static string GetFlashToolPath(string codeName, string startingPath = ".")
        {
            // Code names without a case, such as Fox2 or Trump, fall through and return
            // startingPath unchanged.
            string retVal = startingPath;

            switch (codeName)
            {
                case CODENAME_HOOK:
                    // With the default startingPath ".", Hook resolves to ".\hptbdg2".
                    retVal = $"{startingPath}\\hptbdg2";
                    break;
                case CODENAME_ADICORA_D:
                    retVal = $"{startingPath}\\hpuudg2";
                    break;
                case CODENAME_ADICORA_A:
                    retVal = $"{startingPath}\\hpucdg5";
                    break;
                case CODENAME_ROSITA:
                    retVal = $"{startingPath}\\hpsuctd";
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Gets the dock code name from identifier.
        /// </summary>
        /// <param name="inComing">The in coming.</param>
        /// <returns></returns>
        public static string GetDockCodeNameFromID(string inComing)
        {
            // Empty stays the result when nothing matches, and IsDock depends on that.
            string retVal = string.Empty;

            // Checks run in order and the first match wins; this one alone has no limit on '&'
            // segments.
            if (inComing.Contains("VEN_1B21&DEV_1142"))
            {
                retVal = CODENAME_TRUMP;
            } else if (inComing.Contains(@"USB\VID_03F0&PID_0667") && inComing.Split('&').Length<3)
            {
                retVal = CODENAME_HOOK;
            } else if (inComing.Contains(@"USB\VID_03F0&PID_046A") && inComing.Split('&').Length < 3)
            {
                retVal = CODENAME_MJ1_MJ2;
            } else if (inComing.Contains(@"USB\VID_03F0&PID_484A") && inComing.Split('&').Length < 3)
            {
                retVal = CODENAME_MJ3;
            } else if (inComing.Contains(@"USB\VID_03F0&PID_0A6B") && inComing.Split('&').Length < 3)
            {
                retVal = CODENAME_ADICORA_D;
            } else if (inComing.Contains(@"USB\VID_03F0&PID_046B") && inComing.Split('&').Length < 3)
            {
                retVal = CODENAME_ADICORA_A;
            } else if (inComing.Contains(@"USB\VID_03F0&PID_0C67") && inComing.Split('&').Length < 3)
            {
                retVal = CODENAME_ROSITA;
            } else if (inComing.Contains(@"USB\VID_03F0&PID_504A") && inComing.Split('&').Length < 3)
            {
                retVal = CODENAME_FOX;
            }

            return retVal;
        }

        /// <summary>
        /// Is the passed in device a dock?
        /// </summary>
        /// <param name="inComing"></param>
        /// <returns></returns>
        public static bool IsDock(IDeviceItem inComing)
        {
            // True exactly when the device ID maps to one of the code names above.
            return (GetDockCodeNameFromID(inComing.DeviceID) != string.Empty);
        }
    }

    /// <summary>
    /// Some constants that represent unique keys into the database.
    /// </summary>
    public class PropertyKeys
    {
        /// <summary>
        /// DockItem uses these keys with its cached index fields to read and write its properties.
        /// </summary>
        public const string CODE_NAME = "CodeName";
        public const string DOCK_PORT_IDS = "DockPortIDs";
        public const string SUB_DEVICE_ID_LIST = "SubDeviceIDList";
    }

    /// <summary>
    /// Some local returncodes.
    /// </summary>
    public static class RtnCDevDock
    {
        /// <summary>
        /// Added to base log codes, e.g. 800000 + 14000 gives 814000 for PortItem debug messages.
        /// </summary>
        public static int Code { get { return (14000); } }
    }
    }

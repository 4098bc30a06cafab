/*
 * Holds string-to-string maps of device data for the bootloader and the application, each taken
 * before and after an update.
 */
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;
using System.Collections.Generic;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateReport
{
    public class TargetInfo
    {
        /// <summary>
        /// All four maps start null, so readers must check for null before use.
        /// </summary>
        public Dictionary<string, string> BootloaderBeforeUpdate { get; set; } = null;
        public Dictionary<string, string> BootloaderAfterUpdate { get; set; } = null;
        public Dictionary<string, string> AppBeforeUpdate { get; set; }  = null;
        public Dictionary<string, string> AppAfterUpdate { get; set; } = null;
    }
}   

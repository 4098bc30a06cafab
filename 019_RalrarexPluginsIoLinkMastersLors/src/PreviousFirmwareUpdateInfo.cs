/*
 * Configuration object that records whether a firmware update was left unfinished, along with the
 * firmware file and the USB COM port parameters it used.
 */
using System;
using System.Runtime.InteropServices;

using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo
{
    [Guid("e6d6695f-d43e-4394-955c-c3f47c67e2ef")]
    public class PreviousFirmwareUpdateInfo : IConfigurationObject
    {
        public static string Location
        {
            get
            {
                // Relative location with Windows path separators, returned as a new constant on
                // each read.
                return @"IoLinkMasters\Lorsavo";
            }
        }

        public bool WasNotFinished { get; set; }
        public string FirmwareFile { get; set; }
        public UsbComPortParameters ConnectionParameters { get; set; }
    }
}

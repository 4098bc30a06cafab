/*
 * Exception carrying a firmware version string; only the property is set, so the base message
 * stays at its default.
 */
using System;

namespace Ralrarex.Common.J1939.Device.Exceptions
{
    public class R600VFirmwareVersionIncompatibleException : Exception
    {
        public R600VFirmwareVersionIncompatibleException(string firmwareVersion)
        {
            FirmwareVersion = firmwareVersion;
        }

        public string FirmwareVersion { get; }
    }
}

/*
 * Raised when a sensor offers no signal list or lacks the requested signal ID.
 */
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions
{
    public class InvalidDeviceException : Exception
    {
        public InvalidDeviceException(string msg) : base(msg)
        {
        }
    }
}

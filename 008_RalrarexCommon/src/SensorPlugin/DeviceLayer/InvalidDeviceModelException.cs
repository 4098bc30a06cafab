/*
 * Raised when a sensor lacks the variable for a histogram bin.
 */
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions
{
    public class InvalidDeviceModelException : Exception
    {
        public InvalidDeviceModelException(string msg) : base(msg)
        {
        }
    }
}

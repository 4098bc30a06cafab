using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    /// <summary>
    /// Thrown when a device lacks a variable that the model expects.
    /// </summary>
    public class InvalidDeviceModelException : Exception
    {
        public InvalidDeviceModelException(string msg) : base(msg)
        {
        }
    }
}

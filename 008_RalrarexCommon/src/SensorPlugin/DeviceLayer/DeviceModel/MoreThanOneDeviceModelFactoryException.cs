/*
 * Exception for a device id claimed by several device model factories; its message adds the full
 * type name of each factory, one per line, below the base text naming the id.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel
{
    public class MoreThanOneDeviceModelFactoryException : Exception
    {
        private string _details;

        public MoreThanOneDeviceModelFactoryException(IEnumerable<IDeviceModelFactory> factories, int deviceId) 
            : base($"Too many device model factories for the device id {deviceId}")
        {
            CreateDetails(factories);
        }

        /// <summary>
        /// With an empty factory list the details stay null and concatenate as nothing, which
        /// leaves the base text with a trailing newline.
        /// </summary>
        public override string Message => base.Message + "\n" + _details;

        private void CreateDetails(IEnumerable<IDeviceModelFactory> factories)
        {
            foreach (var fac in factories)
            {
                _details += $" {fac.GetType().FullName}\n";
            }
        }
    }
}

/*
 * Exception for a device id that matched several device models; its message adds the full type
 * name of each model, one per line, below the base text naming the id.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel
{
    public class MoreThanOneDeviceModelException : Exception
    {
        private string _details;

        public MoreThanOneDeviceModelException(IEnumerable<IDeviceModel> deviceModels, int deviceId) 
            : base($"Too many device models for the device id {deviceId}")
        {
            CreateDetails(deviceModels);
        }

        /// <summary>
        /// With an empty model list the details stay null and concatenate as nothing, which leaves
        /// the base text with a trailing newline.
        /// </summary>
        public override string Message => base.Message + "\n" + _details;

        private void CreateDetails(IEnumerable<IDeviceModel> deviceModels)
        {
            foreach (var model in deviceModels)
            {
                _details += $" {model.GetType().FullName}\n";
            }
        }
    }
}

/*
 * Declares a device parameter whose value is a raw byte array.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString
{
    public interface IOctetStringParameter : IDeviceParameter
    {
        /// <summary>
        /// No length or encoding is declared here; any byte[] fits the type.
        /// </summary>
        byte[] Value { get; set; }
    }
}

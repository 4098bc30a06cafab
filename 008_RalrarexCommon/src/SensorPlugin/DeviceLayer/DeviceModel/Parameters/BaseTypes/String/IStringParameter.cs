/*
 * Declares a device parameter holding text with a queryable maximum length.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String
{
    public interface IStringParameter : IDeviceParameter
    {
        string Value { get; set; }
        /// <summary>
        /// The limit sits beside Value rather than inside it, so it can be read before assigning.
        /// </summary>
        int GetMaxLength();
    }

}

/*
 * Declares an array parameter whose elements are byte arrays and which lists active warnings and
 * errors.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Array;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus
{
    public interface IDetailedDeviceStateParameter : IArrayParameter<byte[]>
    {
        /// <summary>
        /// Declared with new, so a call through this interface type binds here rather than to any
        /// same-named inherited member.
        /// </summary>
        new IEnumerable<DetailedDeviceStatusDescription> GetActiveWarningsAndErrors();
    }

}

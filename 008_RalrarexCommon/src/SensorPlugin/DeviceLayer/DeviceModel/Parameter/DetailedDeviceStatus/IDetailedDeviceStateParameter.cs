/*
 * Byte-array parameter carrying a settable collection of DetailedDeviceStatusDescription entries.
 * GetActiveStatusDescriptions yields only those that count as active, as opposed to the full
 * collection.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Array;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.DetailedDeviceStatus
{
    public interface IDetailedDeviceStateParameter : IArrayParameter<byte[]>
    {
        IEnumerable<DetailedDeviceStatusDescription> DetailedDeviceStatusDescriptions { get; set; }

        IEnumerable<DetailedDeviceStatusDescription> GetActiveStatusDescriptions();
    }
}

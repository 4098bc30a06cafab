/*
 * A parameter whose value is an array. T is covariant (out), so an IArrayParameter of a derived
 * reference type can be used as one of a base type. Value is read-only, while
 * CustomStatusDescriptions can be replaced.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Array;

public interface IArrayParameter<out T> : IDeviceParameter, IHaveFactor
{
    T[] Value { get; }
    IEnumerable<DetailedDeviceStatusDescription> CustomStatusDescriptions { get; set; }
}

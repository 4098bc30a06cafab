using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

/// <remarks>
/// Used for sensor parameters that implement the interface <see cref="IHaveDependentParameters"/>
/// Dealing with the use-case when one sensor parameter is dependent on another parameter when both of them are written
/// to the device.
/// </remarks>
public interface IHaveDependentParameters : IManagedDeviceItem
{
    /// <summary>
    /// Parameters that depend on this one, so they can be handled together when this one is
    /// written.
    /// </summary>
    IList<IDeviceParameter> DependentParameters { get; }

    /// <summary>
    /// Adds a dependent parameter to the list above.
    /// </summary>
    void AddDependentParameter(IDeviceParameter parameter);
}

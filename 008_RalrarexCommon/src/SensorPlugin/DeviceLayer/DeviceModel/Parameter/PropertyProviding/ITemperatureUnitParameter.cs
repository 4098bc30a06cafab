/*
 * Declares the temperature-unit parameter as a long-valued parameter that also provides a unit,
 * and re-declares its unit event and unit property on this interface.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

/// <summary>
/// Device model key and typed access for <see cref="TemperatureUnitParameter"/>.
/// </summary>
public interface ITemperatureUnitParameter : BaseTypes.Long.ILongParameter, ProvidingInterfaces.IUnitProvidingParameter
{
    /// <summary>
    /// The new modifier hides any inherited member of the same name, so code typed as this
    /// interface binds to this event and its UnitChangedEventArgs payload.
    /// </summary>
    new event EventHandler<UnitChangedEventArgs> UnitChanged;
    new Unit Unit { get; }
}

/*
 * Describes a state parameter that also exposes a unit, a factor, an offset and a limiter, each
 * read-only and each paired with its own change event.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Providing;

/// <summary>
/// Device model key and typed access for <see cref="TemperatureUnitPropertyProvidingParameter"/>.
/// </summary>
public interface ITemperatureUnitPropertyProvidingParameter : IStateParameter
{
    /// <summary>
    /// Each event pairs with the property of the same stem below, and each has its own argument
    /// type.
    /// </summary>
    event EventHandler<UnitChangedEventArgs> UnitChanged;
    event EventHandler<FactorChangedEventArgs> FactorChanged;
    event EventHandler<OffsetChangedEventArgs> OffsetChanged;
    event EventHandler<LimiterChangedEventArgs> LimiterChanged;
    Unit Unit { get; }
    /// <summary>
    /// Factor and Offset are typed as double.
    /// </summary>
    double Factor { get; }
    double Offset { get; }
    /// <summary>
    /// The limiter is exposed only through the INumericLimiter interface.
    /// </summary>
    INumericLimiter Limiter { get; }
}

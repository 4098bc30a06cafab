/*
 * Abstract long decorator that gives the switches' damping time parameters the
 * IDampingTimeValueParameter key, adding no state or behaviour of its own.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// Base of the switches' damping time.
/// </summary>
public abstract class DampingTimeValueParameterBase : LongParameterDecoratorBase, IDampingTimeValueParameter
{
    /// <summary>
    /// Passes the wrapped long parameter to the decorator base unchanged.
    /// </summary>
    protected DampingTimeValueParameterBase(LongParameter parameter) : base(parameter)
    {
    }
}

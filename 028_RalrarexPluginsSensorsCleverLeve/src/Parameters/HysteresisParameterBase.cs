/*
 * Abstract long decorator that gives the switches' hysteresis parameters the
 * IHysteresisLongParameter key, adding no state or behaviour of its own.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// Base of the switches' hysteresis.
/// </summary>
public abstract class HysteresisParameterBase : LongParameterDecoratorBase, IHysteresisLongParameter
{
    /// <summary>
    /// Passes the wrapped long parameter to the decorator base unchanged.
    /// </summary>
    protected HysteresisParameterBase(LongParameter parameter) : base(parameter)
    {
    }
}

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// Base of the LEDs' function: an LED shows the active or inactive state of a switch.
/// </summary>
public abstract class LedFunctionParameterBase : LongParameterDecoratorBase
{
    protected LedFunctionParameterBase(LongParameter parameter) : base(parameter)
    {
    }

    public enum States
    {
        Ssc1Active,
        Ssc1Inactive,
        Ssc2Active,
        Ssc2Inactive
    }
}

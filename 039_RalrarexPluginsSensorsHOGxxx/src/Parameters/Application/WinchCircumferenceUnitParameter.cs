/*
 * Wraps the long parameter that selects whether the winch circumference is in millimetres or
 * inches. GetBuilder binds it to its device variable id and states, and UnitIsInchActive reports
 * whether the inch state is currently active.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;

public class WinchCircumferenceUnitParameter(LongParameter parameter)
    : LongParameterDecoratorBase(parameter), IWinchCircumferenceUnitParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<WinchCircumferenceUnitParameter>()
            .WithVariableId("SDL_DID_WINCH_CIRCUMFERENCE_UNIT")
            .WithTitle("Winch Circumference Unit")
            .WithStates<States>();
    }

    /// <summary>
    /// Millimeter gets the implicit value 0 and Inch gets 1, in the order written.
    /// </summary>
    public enum States
    {
        [Description("mm")]
        Millimeter,
        [Description("inch")]
        Inch,
    }

    /// <summary>
    /// Returns true only when the Inch state is active, and false for Millimeter or any other
    /// value.
    /// </summary>
    public bool UnitIsInchActive() => IsStateActive(States.Inch);
}

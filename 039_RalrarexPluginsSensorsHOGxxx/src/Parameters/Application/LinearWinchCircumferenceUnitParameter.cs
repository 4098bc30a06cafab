/*
 * Wraps the long parameter that selects the linear winch's circumference unit as per-revolution
 * millimetres or inches. UnitIsInchActive lets callers check for the inch state.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;

public class LinearWinchCircumferenceUnitParameter(LongParameter parameter)
    : LongParameterDecoratorBase(parameter), ILinearWinchCircumferenceUnitParameter
{
    public enum States
    {
        [Description("mm/rev")]
        MillimeterPerRevolution,

        [Description("inch/rev")]
        InchPerRevolution,
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<LinearWinchCircumferenceUnitParameter>()
            .WithVariableId("SDL_DID_LINEAR_WINCH_CIRCUMFERENCE_UNIT")
            .WithTitle("Linear Winch Circumference Unit")
            .WithStates<States>();
    }

    /// <summary>
    /// Returns true only while InchPerRevolution, the second member with implicit value 1, is the
    /// active state. In every other case it returns false.
    /// </summary>
    public bool UnitIsInchActive() => IsStateActive(States.InchPerRevolution);
}

/*
 * Wraps the long parameter holding the winch circumference. GetBuilder binds it to its device
 * variable id and title, limits it to the range 0 to 2,000,000, and gives it the UnitPows.E4 unit
 * setting.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;

public class WinchCircumferenceParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter),
    IWinchCircumferenceParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The limits 0 and 2,000,000 are set on the builder directly as numbers.
        return new LongParameterBuilder<WinchCircumferenceParameter>()
            .WithVariableId("SDL_DID_WINCH_CIRCUMFERENCE")
            .WithTitle("Winch Circumference")
            .WithMinLimit(0)
            .WithMaxLimit(2_000_000)
            .WithUnit(UnitPows.E4);
    }
}

/*
 * Describes the PNP variant of switch 2's overlay function. The constructor hands the long
 * parameter to the overlay-function base, and the static builder uses the same title and variable
 * id as the NPN class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2OverlayFunctionPnpParameter : OverlayFunctionParameterBase, ISwitch2OverlayFunctionParameter
{
    public Switch2OverlayFunctionPnpParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The values 0, 1 and 3 map to NoOverlay, High and Float, with no Low at 2. Since both
        // classes share the variable id "Sw2OverlayFunction", this state list is the only part of
        // the description that differs between them.
        return new LongParameterBuilder<Switch2OverlayFunctionPnpParameter>()
            .WithTitle("Overlay Function")
            .WithVariableId("Sw2OverlayFunction")
            .WithOverwritingStates(new[]
            {
                new DeviceState(0, States.NoOverlay, null),
                new DeviceState(1, States.High, null),
                new DeviceState(3, States.Float, null)
            });
    }
}

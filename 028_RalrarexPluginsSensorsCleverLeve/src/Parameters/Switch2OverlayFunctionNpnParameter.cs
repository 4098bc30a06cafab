/*
 * Wraps a long-valued device parameter for switch 2's overlay function, NPN variant, and supplies
 * the builder that describes it. The constructor only forwards the wrapped parameter to the shared
 * overlay-function base. The builder sets the title, the variable id and the list of allowed
 * values.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2OverlayFunctionNpnParameter : OverlayFunctionParameterBase, ISwitch2OverlayFunctionParameter
{
    public Switch2OverlayFunctionNpnParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The allowed values 0, 2 and 3 map to NoOverlay, Low and Float. Value 1 is absent here,
        // while the PNP class lists 1 as High and leaves out 2.
        return new LongParameterBuilder<Switch2OverlayFunctionNpnParameter>()
            .WithTitle("Overlay Function")
            .WithVariableId("Sw2OverlayFunction")
            .WithOverwritingStates(new[]
            {
                new DeviceState(0, States.NoOverlay, null),
                new DeviceState(2, States.Low, null),
                new DeviceState(3, States.Float, null)
            });
    }
}

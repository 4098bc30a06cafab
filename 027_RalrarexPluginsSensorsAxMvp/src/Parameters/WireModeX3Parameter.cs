/*
 * Defines the X3 wire mode parameter as a long value by decorating a LongParameter. GetBuilder
 * returns a new builder bound to sub index 4 of V_WireMode, the last of the four sub indexes the
 * wire mode parameters use. Its titles and states match the others.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Wire;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

public class WireModeX3Parameter : LongParameterDecoratorBase, IWireModeX3Parameter
{
    public WireModeX3Parameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<WireModeX3Parameter>()
            .WithVariableId("V_WireMode")
            .WithSubIndex(4)
            .WithTitle("Wire mode")
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, WireModeParameter.States.ThreeConductors),
                new(1, WireModeParameter.States.FourConductors),
                new(2, WireModeParameter.States.TwoConductors),
            });
    }
}

/*
 * Defines the X2 wire mode parameter as a long value, wrapping a LongParameter via the decorator
 * base. GetBuilder returns a new builder on each call and binds it to sub index 3 of V_WireMode.
 * The state table is identical to the other wire mode parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Wire;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

public class WireModeX2Parameter : LongParameterDecoratorBase, IWireModeX2Parameter
{
    public WireModeX2Parameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<WireModeX2Parameter>()
            .WithVariableId("V_WireMode")
            .WithSubIndex(3)
            .WithTitle("Wire mode")
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, WireModeParameter.States.ThreeConductors),
                new(1, WireModeParameter.States.FourConductors),
                new(2, WireModeParameter.States.TwoConductors),
            });
    }
}

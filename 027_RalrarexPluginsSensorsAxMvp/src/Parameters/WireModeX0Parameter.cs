/*
 * Defines the X0 wire mode parameter as a long value by decorating a LongParameter. GetBuilder
 * returns a new builder bound to sub index 1 of V_WireMode. The X1, X2 and X3 parameters share
 * that variable at sub indexes 2, 3 and 4.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Wire;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

public class WireModeX0Parameter : LongParameterDecoratorBase, IWireModeX0Parameter
{
    public WireModeX0Parameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<WireModeX0Parameter>()
            .WithVariableId("V_WireMode")
            .WithSubIndex(1)
            .WithTitle("Wire mode")
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, WireModeParameter.States.ThreeConductors),
                new(1, WireModeParameter.States.FourConductors),
                new(2, WireModeParameter.States.TwoConductors),
            });
    }
}

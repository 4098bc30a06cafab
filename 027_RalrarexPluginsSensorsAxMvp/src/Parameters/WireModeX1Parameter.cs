/*
 * Defines the X1 wire mode parameter as a long value by decorating a LongParameter. GetBuilder
 * binds it to sub index 2 of the V_WireMode variable it shares with X0, X2 and X3. It uses the
 * same three-entry state table as the other wire mode parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Wire;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

public class WireModeX1Parameter : LongParameterDecoratorBase, IWireModeX1Parameter
{
    public WireModeX1Parameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<WireModeX1Parameter>()
            .WithVariableId("V_WireMode")
            .WithSubIndex(2)
            .WithTitle("Wire mode")
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, WireModeParameter.States.ThreeConductors),
                new(1, WireModeParameter.States.FourConductors),
                new(2, WireModeParameter.States.TwoConductors),
            });
    }
}

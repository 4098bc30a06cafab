using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Wire;

/// <summary>
/// How many conductors connect a resistance thermometer: raw value 0 is three conductors, 1 four
/// and 2 two, as the channel wire modes of the multi-channel module map them.
/// </summary>
public class WireModeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IWireModeParameter
{
    public enum States
    {
        TwoConductors,
        ThreeConductors,
        FourConductors
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<WireModeParameter>()
            .WithVariableId("V_ParamWireMode")
            .WithSubIndex()
            .WithTitle("Wire mode")
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, States.ThreeConductors),
                new(1, States.FourConductors),
                new(2, States.TwoConductors),
            });
    }
}

/*
 * Wraps a long device parameter as the power supply state and supplies a builder that binds it to
 * the status variable with a fixed table of three states. The decorator adds no behaviour of its
 * own, and the enum only labels the raw values that the builder pairs with it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;

/// <summary>
/// The state of the power supply (V_PowerSupplyStatusUS, as the multi-channel modules name it):
/// 0 normal, 1 warning, 2 failure.
/// </summary>
public class PowerSupplyStateParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IPowerSupplyStateParameter
{
    public enum States
    {
        Normal,
        Warning,
        Failure
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        var builder = new LongParameterBuilder<PowerSupplyStateParameter>
        {
            Id = "V_PowerSupplyStatusUS", Title = "Power supply state"
        };
        // Each raw value is paired explicitly with an enum member, so this table sets the mapping,
        // not the enum's declaration order.
        builder.States.AddRange([new DeviceState(0, States.Normal), new DeviceState(1, States.Warning), new DeviceState(2, States.Failure)]);
        return builder;
    }
}

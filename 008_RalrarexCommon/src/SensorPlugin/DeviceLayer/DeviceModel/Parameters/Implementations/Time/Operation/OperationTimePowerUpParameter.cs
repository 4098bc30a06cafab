/*
 * Exposes the operation time since power-up as a long parameter wrapped by the decorator base. A
 * static builder configures it with a one-second refresh and seconds as the unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Unit = Ralrarex.Common.Utils.Unit;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;

public class OperationTimePowerUpParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOperationTimePowerUpParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 1 of "V_OperationTime" selects this reading, while the lifetime parameter
        // reads sub-index 3 of the same identifier.
        return new LongParameterBuilder<OperationTimePowerUpParameter>
        {
            Id = "V_OperationTime",
            SubIndex = 1,
            Title = "Power-up operation time",
            UpdateIntervalMs = 1000,
            Unit = Unit.Second
        };
    }
}

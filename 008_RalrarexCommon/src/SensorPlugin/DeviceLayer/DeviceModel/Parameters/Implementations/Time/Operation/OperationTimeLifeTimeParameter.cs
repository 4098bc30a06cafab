/*
 * Exposes a device's lifetime counter as a long parameter by wrapping a LongParameter through the
 * decorator base. The static builder sets its identifier, sub-index, title, a one-second refresh
 * interval and seconds as the unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Unit = Ralrarex.Common.Utils.Unit;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;

public class OperationTimeLifeTimeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOperationTimeLifeTimeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 3 tells this entry apart from the power-up time, which uses the same
        // "V_OperationTime" identifier.
        return new LongParameterBuilder<OperationTimeLifeTimeParameter>
        {
            Id = "V_OperationTime",
            SubIndex = 3,
            Title = "Lifetime", 
            UpdateIntervalMs = 1000,
            Unit = Unit.Second
        };
    }
}

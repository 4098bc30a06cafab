/*
 * Describes operating time since the last reset as a long parameter that wraps a LongParameter. It
 * is reported in seconds and refreshed every 1000 ms.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;

public class OperationTimeResettableParameter : LongParameterDecoratorBase, IOperationTimeResettableParameter
{
    public OperationTimeResettableParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        // The unit is fixed at Unit.Second in the builder and does not depend on a device state or
        // a selectable unit.
        return new LongParameterBuilder<OperationTimeResettableParameter>
        {
            Id = "V_OperationTime",
            SubIndex = 2,
            UpdateIntervalMs = 1000,
            Title = "Since last reset",
            Unit = Unit.Second
        };
    }
}

/*
 * Wraps a LongParameter as the process-value sensitivity. GetBuilder places it at sub-index 4 of
 * V_TaringSettings and gives it the unit parts per thousand.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;

public class ProcessValueSensitivityParameter : LongParameterDecoratorBase, IProcessValueSensitivityParameter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProcessValueSensitivityParameter"/> class.
    /// </summary>
    public ProcessValueSensitivityParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Unlike the neighbouring parameters, this builder is configured through
        // object-initializer properties rather than the fluent With extensions. It adds no states,
        // so no raw values are mapped to names.
        return new LongParameterBuilder<ProcessValueSensitivityParameter>()
        {
            Id = "V_TaringSettings",
            SubIndex = 4,
            Title = "Process value",
            Unit = Unit.PartsPerThousand,
        };
    }
}

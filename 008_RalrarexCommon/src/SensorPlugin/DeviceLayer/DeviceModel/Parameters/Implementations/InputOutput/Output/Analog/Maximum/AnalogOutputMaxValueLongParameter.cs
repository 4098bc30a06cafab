/*
 * Defines a long device parameter in volts at sub-index 5 of "V_PV_2PointScaler", with no title
 * set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;

public class AnalogOutputMaxValueLongParameter : LongParameterDecoratorBase, IAnalogOutputMaxValueLongParameter
{
    public AnalogOutputMaxValueLongParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This slot is the one AnalogOutputMaxValueFloatParameter builds as a float. Sub-index 4
        // of the same variable belongs to AnalogOutputMaxProcessValueParameter.
        return new LongParameterBuilder<AnalogOutputMaxValueLongParameter>()
        {
            Id = "V_PV_2PointScaler",
            SubIndex = 5,
            Unit = Unit.Volt
        };
    }
}

/*
 * Defines a long device parameter at sub-index 4 of "V_PV_2PointScaler", with no title or unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;

public class AnalogOutputMaxProcessValueParameter : LongParameterDecoratorBase, IAnalogOutputMaxProcessValueParameter
{
    public AnalogOutputMaxProcessValueParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This builder is configured through an object initializer on its Id and SubIndex
        // properties, not through fluent With calls. Sub-index 5 of the same variable belongs to
        // the two MaxValue parameters.
        return new LongParameterBuilder<AnalogOutputMaxProcessValueParameter>()
        { 
            Id = "V_PV_2PointScaler",
            SubIndex = 4
        };
    }
}

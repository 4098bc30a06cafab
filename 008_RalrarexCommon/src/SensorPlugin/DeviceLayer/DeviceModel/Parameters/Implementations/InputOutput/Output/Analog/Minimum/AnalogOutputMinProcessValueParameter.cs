/*
 * Exposes sub-index 2 of V_PV_2PointScaler as a long parameter with no title or unit. GetBuilder
 * sets the address through an object initializer instead of chained With calls.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;

public class AnalogOutputMinProcessValueParameter : LongParameterDecoratorBase, IAnalogOutputMinProcessValueParameter
{
    public AnalogOutputMinProcessValueParameter(LongParameter parameter) : base(parameter) { }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<AnalogOutputMinProcessValueParameter>
        {
            Id = "V_PV_2PointScaler",
            SubIndex = 2,
        };
}

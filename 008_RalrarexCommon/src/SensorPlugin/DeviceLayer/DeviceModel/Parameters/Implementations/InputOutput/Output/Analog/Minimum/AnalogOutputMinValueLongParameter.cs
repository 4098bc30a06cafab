/*
 * Reads sub-index 3 of V_PV_2PointScaler as a long in volts, with no title.
 * AnalogOutputMinValueFloatParameter declares the same address as a float with the title Min.
 * voltage, so edits to one address should be checked against the other.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;

public class AnalogOutputMinValueLongParameter : LongParameterDecoratorBase, IAnalogOutputMinValueLongParameter
{
    public AnalogOutputMinValueLongParameter(LongParameter parameter) : base(parameter) { }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<AnalogOutputMinValueLongParameter>
        {
            Id = "V_PV_2PointScaler",
            SubIndex = 3,
            Unit = Unit.Volt
        };

}

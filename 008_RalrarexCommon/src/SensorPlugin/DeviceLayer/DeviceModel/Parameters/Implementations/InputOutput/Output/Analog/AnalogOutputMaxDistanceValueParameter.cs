using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog;

/// <summary>
/// The distance at which the analog output gives its maximum voltage: sub-index 4 of the analog
/// output scaler, beside the voltage its teach sets (the layout of the two-point scaler).
/// </summary>
public class AnalogOutputMaxDistanceValueParameter : LongParameterDecoratorBase, IAnalogOutputMaxDistanceValueParameter
{
    public AnalogOutputMaxDistanceValueParameter(LongParameter parameter) : base(parameter) { }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<AnalogOutputMaxDistanceValueParameter>
        {
            Id = "V_PV_AnalogOutputScaler",
            SubIndex = 4,
            Title = "Max. distance",
            Unit = Unit.Millimeter
        };
}

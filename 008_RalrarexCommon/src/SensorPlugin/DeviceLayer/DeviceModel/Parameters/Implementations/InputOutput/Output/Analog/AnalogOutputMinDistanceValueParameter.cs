using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog;

/// <summary>
/// The distance at which the analog output gives its minimum voltage: sub-index 2 of the analog
/// output scaler, beside the voltage its teach sets (the layout of the two-point scaler).
/// </summary>
public class AnalogOutputMinDistanceValueParameter : LongParameterDecoratorBase, IAnalogOutputMinDistanceValueParameter
{
    public AnalogOutputMinDistanceValueParameter(LongParameter parameter) : base(parameter) { }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<AnalogOutputMinDistanceValueParameter>
        {
            Id = "V_PV_AnalogOutputScaler",
            SubIndex = 2,
            Title = "Min. distance",
            Unit = Unit.Millimeter
        };
}

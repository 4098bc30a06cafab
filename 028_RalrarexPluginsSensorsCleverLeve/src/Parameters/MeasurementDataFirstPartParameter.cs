using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// The first half of a measurement, Base64 text, which
/// <see cref="CalculatedMeasureDataParameter"/> joins. The tree names no variable of it.
/// </summary>
public class MeasurementDataFirstPartParameter : StringParameterDecoratorBase
{
    public MeasurementDataFirstPartParameter(StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new StringParameterBuilder<MeasurementDataFirstPartParameter>()
            .WithTitle("Measurement data");
}

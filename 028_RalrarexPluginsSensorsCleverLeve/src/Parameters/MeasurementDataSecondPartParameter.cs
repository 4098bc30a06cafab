using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// The second half of a measurement, Base64 text, which
/// <see cref="CalculatedMeasureDataParameter"/> joins. The tree names no variable of it.
/// </summary>
public class MeasurementDataSecondPartParameter : StringParameterDecoratorBase
{
    public MeasurementDataSecondPartParameter(StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new StringParameterBuilder<MeasurementDataSecondPartParameter>()
            .WithTitle("Measurement data");
}

using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

/// <summary>
/// The type code: the sensor type followed by the code (two hexadecimal digits) of each identity
/// setting among its sources, in the order they were added.
/// </summary>
public class SensorTypeCalculatedParameter : CalculatedStringParameterDecoratorBase
{
    public SensorTypeCalculatedParameter(CalculatedStringParameter parameter) : base(parameter)
    {
        parameter.CalcValueFunc = CalcValueFunc;
    }

    private string CalcValueFunc(ICollection<IDeviceParameter> sources)
    {
        var codes = sources.OfType<ILongParameter>().Select(setting => (setting.Value & 0xFF).ToString("X2"));
        return $"{GetSourceParameter<SensorTypeParameter>().Value?.Trim()}-{string.Concat(codes)}";
    }

    public static IDeviceParameterBuilder GetBuilder() => new CalculatedStringParameterBuilder<SensorTypeCalculatedParameter>()
        .WithTitle("Sensor type");
}

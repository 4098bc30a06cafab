/*
 * Wraps a calculated string parameter titled "License key" and replaces its maximum-length
 * calculation with a fixed value.
 */
namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

public class LicenseKeyCalculatedParameter : CalculatedStringParameterDecoratorBase
{
    public LicenseKeyCalculatedParameter(CalculatedStringParameter parameter)
        : base(parameter)
    {
        // The length callback is overwritten at construction, so every instance built through
        // GetBuilder gets the fixed limit.
        parameter.CalcMaxLengthFunc = CalcMaxLengthFunc;
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedStringParameterBuilder<LicenseKeyCalculatedParameter>().WithTitle("License key");
    }
    
    /// <summary>
    /// Ignores the parameter collection it is given and returns 10 on every call.
    /// </summary>
    private static int CalcMaxLengthFunc(ICollection<IDeviceParameter> arg)
    {
        return 10;    
    }
}

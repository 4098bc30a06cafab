/*
 * Supplies the limiter for a calculated float parameter, derived from the output temperature at
 * the upper range value. The constructor installs GetLimiter as the parameter's limiter callback.
 * Each time the limiter is computed, the callback looks up the URV parameter and hands it to the
 * base class's two-band span calculation. GetBuilder returns a builder typed to this class.
 */
using System.Collections.Generic;
using MoreLinq.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters;

public class CalculatedLrvLimiterProvidingParameter : CalculatedCurrentLimiterParameterBase,
    ICalculatedLrvLimiterProvidingParameter
{
    public CalculatedLrvLimiterProvidingParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcLimiterFunc = GetLimiter;
    }

    private INumericLimiter GetLimiter(ICollection<IDeviceParameter> arg)
    {
        var parameter = GetSourceParameter<IOutputTemperatureAtUrvParameter>();
        // The lower range value may lie anywhere in the Celsius window except within the minimum
        // span of the URV.
        return GetLimiterForParameter(parameter);
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<CalculatedLrvLimiterProvidingParameter>();
    }
}

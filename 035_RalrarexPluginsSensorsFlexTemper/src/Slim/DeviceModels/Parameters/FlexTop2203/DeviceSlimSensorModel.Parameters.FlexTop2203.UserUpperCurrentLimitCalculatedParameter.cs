/*
 * Presents the upper current limit in milliamperes as a view over MaxCurrentParameter. It scales
 * the raw value by 0.0035 per count in both directions and rounds reads to two decimals.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;

public class UserUpperCurrentLimitCalculatedParameter : CalculatedFloatParameterDecoratorBase
{
    public UserUpperCurrentLimitCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        Parameter.CalcScaledValueFunc = CalcScaleFunc;
        Parameter.WriteScaledValueAction = CalcRawValueFunc;
    }

    /// <summary>
    /// Stores the nearest whole count: 20 mA gives 20/0.0035 = 5714.29, which is saved as 5714.
    /// </summary>
    private void CalcRawValueFunc(System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg1, double scaledValue)
    {
        var maxCurrentParameter = GetSourceParameter<MaxCurrentParameter>();
        maxCurrentParameter.ScaledValue = (long)Math.Round(scaledValue / 0.0035);
    }

    /// <summary>
    /// Rounding to two places hides the step error, so the stored 5714 gives 19.999 and reads back
    /// as 20.00.
    /// </summary>
    private double CalcScaleFunc(System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg)
    {
        var maxCurrentParameter = GetSourceParameter<MaxCurrentParameter>();
        return Math.Round(maxCurrentParameter.Value * 0.0035, 2);
    }

    /// <summary>
    /// The limits 20 to 23 apply to the scaled milliampere value, not to the raw count.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<UserUpperCurrentLimitCalculatedParameter>()
            .WithSourceParameter<MaxCurrentParameter>()
            .WithTitle("Upper Current Limit")
            .WithMinLimit(20)
            .WithMaxLimit(23)
            .WithUnit(Unit.Milliampere)
            .WithNumberFormat(Common.Utils.NumberFormat.TwoDecimal);
    }
}

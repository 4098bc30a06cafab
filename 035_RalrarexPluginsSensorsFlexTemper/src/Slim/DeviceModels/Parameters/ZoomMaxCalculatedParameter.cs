/*
 * Maps the output current upper limit onto the TMin-to-TMax range and stores the result in
 * ZoomMaxParameter. Its own returned value is always 0. A current of exactly 20 gives TMax, and
 * each 16 units of current above that add one full span.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Devices.Variables;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class ZoomMaxCalculatedParameter : CalculatedFloatParameterDecoratorBase
{
    public ZoomMaxCalculatedParameter([NotNull] CalculatedFloatParameter parameter)
        : base(parameter)
    {
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
    }

    private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
        var selfMin = GetSourceParameter<TMinParameter>();
        var max = GetSourceParameter<TMaxParameter>();
        var current = GetSourceParameter<OutputCurrentUpperLimitCalculatedParameter>();
        var selfScaled = GetSourceParameter<ZoomMaxParameter>();

        // When the variable is NotSupported, nothing is written to ZoomMaxParameter.
        if (VariableState == VariableState.NotSupported)
        {
            return 0;
        }

        // With TMin 0, TMax 100 and a current of 20.5, the result is 100 + 0.5 / 16 * 100 =
        // 103.125. Because the current is rounded to two decimals first, 20.004 counts as exactly
        // 20.
        var result = max.ScaledValue + (Math.Round(current.ScaledValue, 2) - 20) / 16 * (max.ScaledValue - selfMin.ScaledValue);

        // The result is handed to the target parameter, and AssignScaledValueWithSelectiveRounding
        // decides how it is rounded when stored.
        selfScaled.AssignScaledValueWithSelectiveRounding(result);
        return 0;
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<ZoomMaxCalculatedParameter>()
              .WithSourceParameter<ZoomMaxParameter>()
              .WithSourceParameter<TMinParameter>()
              .WithSourceParameter<TMaxParameter>()
              .WithSourceParameter<OutputCurrentUpperLimitCalculatedParameter>();
    }
}

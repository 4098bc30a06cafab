/*
 * Maps the output current lower limit onto the TMin-to-TMax range and stores the result in
 * ZoomMinParameter. Its own returned value is always 0. A current of 4 gives exactly TMin, and 20
 * gives TMax.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Devices.Variables;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class ZoomMinCalculatedParameter : CalculatedFloatParameterDecoratorBase
{
    public ZoomMinCalculatedParameter([NotNull] CalculatedFloatParameter parameter)
        : base(parameter)
    {
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
    }

    private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
        var min = GetSourceParameter<TMinParameter>();
        var max = GetSourceParameter<TMaxParameter>();
        var current = GetSourceParameter<OutputCurrentLowerLimitCalculatedParameter>();
        var selfScaled = GetSourceParameter<ZoomMinParameter>();

        // When the variable is NotSupported, nothing is written to ZoomMinParameter.
        if (VariableState == VariableState.NotSupported)
        {
            return 0;
        }

        // With TMin 0, TMax 100 and a current of 3.5, the result is 0 + (-0.5) / 16 * 100 =
        // -3.125. The current is used here without rounding.
        var result = min.ScaledValue + (current.ScaledValue - 4) / 16 * (max.ScaledValue - min.ScaledValue);

        // The calculated point is written into ZoomMinParameter as a side effect.
        selfScaled.AssignScaledValueWithSelectiveRounding(result);
        return 0;
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<ZoomMinCalculatedParameter>()
              .WithSourceParameter<ZoomMinParameter>()
              .WithSourceParameter<TMinParameter>()
              .WithSourceParameter<TMaxParameter>()
              .WithSourceParameter<OutputCurrentLowerLimitCalculatedParameter>();
    }
}

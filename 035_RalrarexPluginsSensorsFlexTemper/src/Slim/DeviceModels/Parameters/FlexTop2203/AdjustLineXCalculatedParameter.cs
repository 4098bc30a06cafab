/*
 * Derives an adjustment number from the measuring range and stores it in AdjustLineXParameter. The
 * number is a side effect, not the calculated value. TMinParameter and TMaxParameter give the raw
 * end points. InputSignalParameter decides whether those points are read as degrees (thermocouple)
 * or as millivolts (any other state). In both branches 300 divided by the span, plus 4, is rounded
 * and written. The method itself always returns 0.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Devices.Variables;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class AdjustLineXCalculatedParameter : CalculatedFloatParameterDecoratorBase
{
    public AdjustLineXCalculatedParameter([NotNull] CalculatedFloatParameter parameter)
        : base(parameter)
    {
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
    }

    private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
        var selfAt4 = GetSourceParameter<TMinParameter>();
        var selfAt20 = GetSourceParameter<TMaxParameter>();
        var self4To20 = GetSourceParameter<AdjustLineXParameter>();
        var type = GetSourceParameter<InputSignalParameter>();

        // When the variable is NotSupported, the method returns before any write, so
        // AdjustLineXParameter keeps its old value.
        if (VariableState == VariableState.NotSupported)
        {
            return 0;
        }

        if (type.Value == (long)InputSignalParameter.States.ThermoCouple)
        {
            // Each raw count is 0.025 degrees, offset by -250, so a raw 10000 gives 0 degrees and
            // a raw 14000 gives 100.
            var temp4 = selfAt4.ScaledValue * 0.025 - 250;
            var temp20 = selfAt20.ScaledValue * 0.025 - 250;
            var tempDiff = temp20 - temp4;
            // Example: 0 to 100 degrees gives 300/100 + 4 = 7. Equal end points make the divisor
            // zero, so nothing is written then.
            var multiplier = Math.Round(300 / tempDiff + 4, MidpointRounding.AwayFromZero);

            if (tempDiff != 0d)
                self4To20.ScaledValue = (long)Math.Round(multiplier);
        }
        else
        {
            // Raw 20000 is 0 mV and each count is 0.005 mV, so a raw 40000 gives 100 mV and a raw
            // 10000 gives -50 mV.
            var milliVolt4 = (selfAt4.ScaledValue - 20000) * 0.005;
            var milliVolt20 = (selfAt20.ScaledValue - 20000) * 0.005;
            var millVoltDiff = milliVolt20 - milliVolt4;
            // A zero span makes 300/0 infinite in double arithmetic without throwing, which is why
            // the write below is guarded.
            var multiplier = Math.Round(300 / millVoltDiff + 4, MidpointRounding.AwayFromZero);

            if (millVoltDiff != 0d)
                self4To20.ScaledValue = (long)Math.Round(multiplier);
        }

        // The useful result is the write into AdjustLineXParameter; callers reading this parameter
        // always see 0.
        return 0;
    }


    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<AdjustLineXCalculatedParameter>()
              .WithSourceParameter<AdjustLineXParameter>()
              .WithSourceParameter<InputSignalParameter>()
              .WithSourceParameter<TMinParameter>()
              .WithSourceParameter<TMaxParameter>();
    }
}

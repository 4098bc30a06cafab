/*
 * Derives AdjustLineY from the temperature limits and the damping value, writes it into the
 * AdjustLineYParameter source, and reports 0 as its own value. Unlike the X variant, it uses the
 * fixed constants 0.025 and 250 rather than device-specific values, and it has no sensor-type
 * branch.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class AdjustLineYCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        public AdjustLineYCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcScaledValueFunc = this.CalcScaledValueFunc;
        }

        private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
        {
            var tMin = GetSourceParameter<TMinParameter>();
            var tMax = GetSourceParameter<TMaxParameter>();
            var adjustLineY = GetSourceParameter<AdjustLineYParameter>();
            var damping = GetSourceParameter<DampingCalculatedParameter>();

            if (VariableState == 0)
            {
                return 0d;
            }
            var min = (tMin.ScaledValue * 0.025 - 250);
            var max = (tMax.ScaledValue * 0.025 - 250) - min;
            // A zero span returns before the division, which leaves AdjustLineY unchanged.
            if (max == 0d)
            {
                return 0d;
            }
            // The default Math.Round rounds midpoints to even. For example, tMin 10000 and tMax
            // 14000 give a span of 100 and the value 7, while a span of 120 gives 6.5, which
            // becomes 6.
            var tmpVal = Math.Round((300d / max) + 4d);

            if (damping.ScaledValue.Equals(0d))
            {
                // When the calculated damping is 0, the value is scaled by 2.4 and rounded again,
                // so 7 becomes 16.8 and then 17.
                tmpVal *= 2.4d;
            }

            adjustLineY.ScaledValue = (long)Math.Round(tmpVal);
            return 0d;
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<AdjustLineYCalculatedParameter>()
                .WithSourceParameter<AdjustLineYParameter>()
                .WithSourceParameter<TMinParameter>()
                .WithSourceParameter<TMaxParameter>()
                .WithSourceParameter<DampingCalculatedParameter>();
        }
    }
}

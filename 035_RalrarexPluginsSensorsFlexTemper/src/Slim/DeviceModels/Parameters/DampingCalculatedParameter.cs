/*
 * Presents the raw damping percentage from DampingParameter as a calculated damping value limited
 * to 0 to 30, and converts it in both directions. Reads go through CalcScaleFunc and writes
 * through CalcRawValue, and the constructor installs both on the wrapped parameter. The two
 * formulas are inverses built on the constant 3.5 (7/2 and 5×0.7), and raw 100 pairs with
 * calculated 0.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    /// <summary>
    /// Damping parameter wrapper 
    /// </summary>
    public class DampingCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        public DampingCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcScaledValueFunc = this.CalcScaleFunc;
            parameter.WriteScaledValueAction = this.CalcRawValue;
        }

        private double CalcScaleFunc(ICollection<IDeviceParameter> arg)
        {
            var dampval = GetSourceParameter<DampingParameter>();
            // Raw 100 would make the logarithm argument 0, so it maps straight to 0.
            if (dampval.Value != 100)
            {
                var val = (dampval.Value / 100d - 1);
                var lval = Math.Log(-1d * val);
                // Computes −3.5 / ln(1 − raw/100), rounded to the nearest integer. For example,
                // raw 50 gives −3.5 / −0.693 = 5.05, which rounds to 5.
                return Math.Round(7d / lval / -2, MidpointRounding.AwayFromZero);
            }
            else
            {
                return 0d;
            }
        }

        private void CalcRawValue(ICollection<IDeviceParameter> arg, double scaledValue)
        {
            var dampval = GetSourceParameter<DampingParameter>();
            // Zero maps directly to raw 100, which CalcScaleFunc turns back into 0.
            if (scaledValue.Equals(0d))
            {
                dampval.ScaledValue = 100d;
                return;
            }
            var factor = scaledValue / 0.7d;
            var lval = 5d / factor;
            var val = Math.Exp(-1d * lval);
            var tval = 1d - val;
            // Computes 100 × (1 − e^(−3.5/scaled)). Scaled 5 gives 100 × 0.503 = 50, which
            // round-trips the read example, and scaled 30 gives 11.
            dampval.ScaledValue = (long)Math.Round(100d * tval, MidpointRounding.AwayFromZero);
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<DampingCalculatedParameter>()
                .WithSourceParameter<DampingParameter>()
                .WithTitle("Damping")
                .WithUnit(Unit.Percentage)
                .WithMinLimit(0d)
                .WithMaxLimit(30d);
        }
    }
}

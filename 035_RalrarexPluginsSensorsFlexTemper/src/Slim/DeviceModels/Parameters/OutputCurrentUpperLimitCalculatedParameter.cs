/*
 * Shows the upper output-current limit in milliamperes as the raw minimum current plus the DAC
 * range, times 0.0035 mA per count. Writing this value changes only DacResolutionParameter, so the
 * lower limit stays as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class OutputCurrentUpperLimitCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        public OutputCurrentUpperLimitCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcScaledValueFunc = CalcScaleFunc;
            parameter.WriteScaledValueAction = CalcRawValueFunc;
            parameter.GetVariableStateFunc = GetVariableStateFunc;
        }

        /// <summary>
        /// The state comes from both raw source variables, because the value depends on both of
        /// them.
        /// </summary>
        private VariableState GetVariableStateFunc(ICollection<IDeviceParameter> arg)
        {
            return VariableStateEvaluation.Default(arg.OnlyTypes(typeof(MinCurrentParameter), typeof(DacResolutionParameter)).ToArray());
        }

        private void CalcRawValueFunc(ICollection<IDeviceParameter> arg1, double scaledValue)
        {
            var p = GetSourceParameter<MinCurrentParameter>();
            var p1 = GetSourceParameter<DacResolutionParameter>();
            // The lower limit is taken from the lower-limit parameter's current value, and only
            // the range is rewritten. Writing 20 mA over a 3.5 mA lower limit gives 16.5 / 0.0035
            // ≈ 4714.29, which is stored as 4714.
            var lowerValue = GetSourceParameter<OutputCurrentLowerLimitCalculatedParameter>().Value;
            var currMaxRange = scaledValue - lowerValue;
            var rangeDacRes = currMaxRange / 0.0035;
            p1.ScaledValue = (long)Math.Round(rangeDacRes);
        }

        /// <summary>
        /// Example: a minimum of 1000 and a range of 4714 give 5714 × 0.0035 = 19.999, shown as 20
        /// after rounding to two decimals.
        /// </summary>
        private double CalcScaleFunc(ICollection<IDeviceParameter> arg)
        {
            var p = GetSourceParameter<MinCurrentParameter>().Value;
            var p1 = GetSourceParameter<DacResolutionParameter>().Value;
            return Math.Round((p + p1) * 0.0035, 2);
        }

        /// <summary>
        /// The limits are 20 to 23 mA. The lower-limit parameter is listed as a source because the
        /// write path reads it.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<OutputCurrentUpperLimitCalculatedParameter>()
                .WithSourceParameter<MinCurrentParameter>()
                .WithSourceParameter<DacResolutionParameter>()
                .WithSourceParameter<OutputCurrentLowerLimitCalculatedParameter>()
                .WithTitle("Upper current limit")
                .WithMinLimit(20)
                .WithMaxLimit(23)
                .WithUnit(Unit.Milliampere)
                .WithNumberFormat(NumberFormat.Integer);
        }
    }
}

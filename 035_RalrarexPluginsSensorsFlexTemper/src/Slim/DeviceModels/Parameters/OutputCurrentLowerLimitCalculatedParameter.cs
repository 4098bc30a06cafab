/*
 * Shows the lower output-current limit in milliamperes, computed from the raw minimum-current
 * count at 0.0035 mA per count. Writing this value also rewrites DacResolutionParameter. That
 * keeps the upper limit, which is the minimum plus the DAC range, at its old value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class OutputCurrentLowerLimitCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        public OutputCurrentLowerLimitCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            // Hooks the read, write and state delegates into the wrapped parameter; the decorator
            // holds no state of its own.
            parameter.CalcScaledValueFunc = CalcScaleFunc;
            parameter.WriteScaledValueAction = CalcRawValueFunc;
            parameter.GetVariableStateFunc = GetVariableStateFunc;
        }

        /// <summary>
        /// The state follows MinCurrentParameter alone.
        /// </summary>
        private VariableState GetVariableStateFunc(ICollection<IDeviceParameter> arg)
        {
            return VariableStateEvaluation.Default(arg.OnlyTypes(typeof(MinCurrentParameter)).ToArray());
        }

        private void CalcRawValueFunc(ICollection<IDeviceParameter> arg1, double lowerLimit)
        {
            var p = GetSourceParameter<MinCurrentParameter>();
            var p1 = GetSourceParameter<DacResolutionParameter>();
            // The upper limit is read before anything changes. The new range is upper minus new
            // lower: upper 21 mA and lower 3.5 mA give (21 − 3.5) / 0.0035 = 5000 counts. The
            // minimum becomes round(3.5 / 0.0035) = 1000, so (1000 + 5000) × 0.0035 is still 21
            // mA.
            var value = (GetSourceParameter<OutputCurrentUpperLimitCalculatedParameter>().ScaledValue - lowerLimit) / 0.0035;
            p1.ScaledValue = value;
            p.ScaledValue = (long)Math.Round(lowerLimit / 0.0035);
        }

        /// <summary>
        /// Example: a raw minimum of 1000 reads as 3.5 mA, rounded to two decimals.
        /// </summary>
        private double CalcScaleFunc(ICollection<IDeviceParameter> arg)
        {
            var p = GetSourceParameter<MinCurrentParameter>();
            return Math.Round(p.Value * 0.0035, 2);
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<OutputCurrentLowerLimitCalculatedParameter>()
                .WithSourceParameter<MinCurrentParameter>()
                .WithSourceParameter<DacResolutionParameter>()
                .WithSourceParameter<OutputCurrentUpperLimitCalculatedParameter>()
                .WithTitle("Lower current limit")
                .WithUnit(Unit.Milliampere)
                .WithMinLimit(3.5)
                .WithMaxLimit(4)
                .WithNumberFormat(NumberFormat.Integer);
        }
    }
}

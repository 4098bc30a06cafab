/*
 * Turns the raw actual measure value into an output duty cycle percentage, and stores any written
 * percentage back as this parameter's own Value. The constructor installs both delegates on the
 * wrapped calculated parameter, so they take effect as soon as the decorator is built.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class ActualMeasureValueScaledParameter : CalculatedFloatParameterDecoratorBase
    {
        public ActualMeasureValueScaledParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            // Reading runs CalcScaledValueFunc, and writing runs WriteScaledValueAction.
            parameter.CalcScaledValueFunc = CalcScaledValueFunc;
            parameter.WriteScaledValueAction = WriteScaledValueAction;
        }

        private void WriteScaledValueAction(ICollection<IDeviceParameter> arg1, double scaledValue)
        {
            Value = (float)scaledValue;
        }

        private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
        {
            // The raw source value is divided by 256 and multiplied by 100. For example, a raw 128
            // gives 128 / 256 * 100 = 50 percent, and a raw 64 gives 25.
            return GetSourceParameter<ActualMeasureValueParameter>().Value / 256f * 100;
        }
        
        /// <summary>
        /// The builder limits the value to 0–100 percent and declares ActualMeasureValueParameter
        /// as a source, which lets GetSourceParameter find it.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new CalculatedFloatParameterBuilder<ActualMeasureValueScaledParameter>()
                .WithTitle("Output duty cycle")
                .WithMinLimit(0)
                .WithMaxLimit(100)
                .WithSourceParameter<ActualMeasureValueParameter>()
                .WithUnit(Unit.Percentage);
    }
}

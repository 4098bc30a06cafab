/*
 * Computes AdjustLineX from the lower and upper limits and writes it into the AdjustLineXParameter
 * source, while the calculated parameter's own value stays 0. The constructor installs
 * CalcScaledValueFunc as the wrapped parameter's calculation callback. The builder declares the
 * four source parameters that the callback reads.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class AdjustLineXCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        /// <summary>
        /// The sensor branches read this without a null check, so it must be assigned before an RTD
        /// or ohm sensor type is evaluated.
        /// </summary>
        public DeviceSpecificValues SpecificValues { get; set; }

        public AdjustLineXCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcScaledValueFunc = this.CalcScaledValueFunc;
        }

        /// <summary>
        /// The collection argument is not read, because every input comes from GetSourceParameter.
        /// When VariableState is 0, nothing is written.
        /// </summary>
        private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
        {
            var sensorType = GetSourceParameter<SensorTypeClassParameter>();
            var tMin = GetSourceParameter<TMinParameter>();
            var tMax = GetSourceParameter<TMaxParameter>();
            var adjustLineX = GetSourceParameter<AdjustLineXParameter>();

            if (VariableState == 0)
            {
                return 0d;
            }

            if (sensorType.IsRtd())
            {
                // The span is the converted upper limit minus the converted lower limit; a zero
                // span would divide 300 by zero, so nothing is written then.
                var min = tMin.ScaledValue * SpecificValues.TemperatureFactor - SpecificValues.TemperatureOffset;
                var max = (tMax.ScaledValue * SpecificValues.TemperatureFactor) -
                    SpecificValues.TemperatureOffset - min;
                // ToZero truncates the value. For example, factor 0.025, offset 250, tMin 10000
                // and tMax 14000 give min 0 and span 100, so 300/100+4 = 7. A span of 40 gives
                // 11.5, which becomes 11.
                var tmpVal = Math.Round((300d / max) + 4d, MidpointRounding.ToZero);
                if (max != 0d)
                    adjustLineX.ScaledValue = (long)Math.Round(tmpVal);
            }

            if (sensorType.IsOhmOrPotmeter())
            {
                var min = ((tMin.ScaledValue - SpecificValues.ResistanceOffset) * SpecificValues.ResistanceFactor);
                var max = (((tMax.ScaledValue - SpecificValues.ResistanceOffset) * SpecificValues.ResistanceFactor) - min);
                // This branch subtracts the offset before applying the factor, unlike the RTD
                // branch. Its integer 300 divided by the double span is still floating point.
                // AwayFromZero turns a span of 40 (11.5) into 12.
                var tmpVal = Math.Round((300 / max) + 4, MidpointRounding.AwayFromZero);
                if (max != 0d)
                    adjustLineX.ScaledValue = (long)Math.Round(tmpVal);
            }

            // Both branches, and the case where no branch matches, return 0. The result lives only
            // in adjustLineX.
            return 0d;
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<AdjustLineXCalculatedParameter>()
                .WithSourceParameter<SensorTypeClassParameter>()
                .WithSourceParameter<AdjustLineXParameter>()
                .WithSourceParameter<TMinParameter>()
                .WithSourceParameter<TMaxParameter>();
        }
    }
}

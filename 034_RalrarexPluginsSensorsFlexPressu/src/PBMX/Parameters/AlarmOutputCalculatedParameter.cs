/*
 * Supplies the allowed values for the alarm output signal as a multi-band limiter. The bands are
 * built from the output unit, both nominal output signals and the two signal range limit
 * parameters. One band lies below the low signal range limit. The other runs from just above the
 * upper signal range limit up to 120 percent of the larger nominal signal, so values inside the
 * normal signal range are left out.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;
using MoreLinq;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    public class AlarmOutputCalculatedParameter : CalculatedLongParameterDecoratorBase, ILimiterProvidingParameter
    {
        public AlarmOutputCalculatedParameter(CalculatedLongParameter parameter) : base(parameter)
        {
            parameter.CalcLimiterFunc = CalcLimiterFunc;
        }
        
        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
        {
            var outputUnit = GetSourceParameter<OutputSignalParameter>().Unit;
            var nominalHighOutputSignal = GetSourceParameter<NominalHighOutputSignalParameter>().ScaledValue;
            var nominalLowOutputSignal = GetSourceParameter<NominalLowOutputSignalParameter>().ScaledValue;
            var lowRange = GetSourceParameter<LowSignalRangeLimitCalculatedParameter>();
            var highRange = GetSourceParameter<UpperSignalRangeLimitCalculatedParameter>();
            
            // Using Max keeps the ceiling the same whichever of the two nominal signals is set
            // higher.
            var selectedMaxNomHO = Math.Max(nominalLowOutputSignal, nominalHighOutputSignal);
        
            var lowLimiter = outputUnit == Unit.Milliampere ? 3.5 : -0.3;
            // For example, nominal signals of 4 and 20 mA give 20 / 100 * 120 = 24.
            var highLimiter = selectedMaxNomHO / 100 * 120;
            // Each band stops 0.01 short of its range limit. In mA, a low limit of 3.8 and an
            // upper limit of 20.5 give bands 3.5 to 3.79 and 20.51 to 24.
            var upperNominalHOLimit = lowRange.ScaledValue-0.01;
            var lowerNominalHOLimit = highRange.ScaledValue+0.01;
            
            var loop = new NumericLimiter(lowerNominalHOLimit, highLimiter);
            
            var limiters = new List<NumericLimiter>();
            
            // The lower band is skipped when the low range limit sits within 0.001 of the floor,
            // because that band would end below its own start.
            if (Math.Abs(lowRange.ScaledValue - lowLimiter) > 0.001)
            {
                var range = new NumericLimiter(lowLimiter, upperNominalHOLimit);
                limiters.Add(range);
            }
            
            limiters.Add(loop);
            
            return new NumericMultiLimiter(limiters);
        }
            
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedLongParameterBuilder<AlarmOutputCalculatedParameter>()
                .WithVariableId("Alarm_Output_Signal")
                .WithTitle("Alarm output signal calculated")
                .WithNumberFormat(NumberFormat.ThreeDecimal);
        }
    }
}

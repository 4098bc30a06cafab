/*
 * Decorates a calculated float parameter so that its allowed range starts from the analog output
 * minimum value scaled by Factor and ends at ValueMaxLimit. The constructor hooks CalcLimiterFunc
 * into the wrapped parameter, which calls it with its source parameters. SetBaseLimits must run
 * before that call.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Plugins.Sensors.OTxxx.Utils;

namespace Ralrarex.Plugins.Sensors.OTxxx.Parameter
{
    public class CalculatedAnalogMaxValueLimitParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
    {
        /// <summary>
        /// Holds 0 until SetBaseLimits runs, and that 0 would then become the limiter's second
        /// argument.
        /// </summary>
        private double _upperLimit;

        public CalculatedAnalogMaxValueLimitParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcLimiterFunc = CalcLimiterFunc;
        }

        public void SetBaseLimits(AnalogOutputLimitDescription limiterDescription)
        {
            _upperLimit = limiterDescription.ValueMaxLimit;
        }

        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> sourceParameters)
        {
            // The long minimum value is multiplied by Factor before use, and First throws if no
            // AnalogOutputMinValueLongParameter is among the sources.
            return new NumericLimiter(
                sourceParameters.OfType<AnalogOutputMinValueLongParameter>().First().Value * Factor,
                _upperLimit
            );
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new CalculatedFloatParameterBuilder<CalculatedAnalogMaxValueLimitParameter>();
            return builder;
        }
    }
}

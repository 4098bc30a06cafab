/*
 * Decorates a calculated float parameter so that its allowed range follows the analog output
 * minimum process value. The constructor hooks CalcLimiterFunc into the wrapped parameter, which
 * calls it with its source parameters. SetBaseLimits must run first to supply the fixed upper
 * bound from ProcessMaxLimit.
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
    public class CalculatedAnalogMaxProcessValueLimitParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
    {
        /// <summary>
        /// Stays 0 until SetBaseLimits runs, so an earlier limiter calculation passes 0 as the
        /// limiter's second argument.
        /// </summary>
        private double _upperLimit;

        public CalculatedAnalogMaxProcessValueLimitParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcLimiterFunc = CalcLimiterFunc;
        }

        public void SetBaseLimits(AnalogOutputLimitDescription limiterDescription)
        {
            _upperLimit = limiterDescription.ProcessMaxLimit;
        }

        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> sourceParameters)
        {
            // First throws if no AnalogOutputMinProcessValueParameter is among the sources. For
            // example, a minimum of 4 and a ProcessMaxLimit of 20 give a limiter built from 4 and
            // 20.
            return new NumericLimiter(
                sourceParameters.OfType<AnalogOutputMinProcessValueParameter>().First().Value,
                _upperLimit
            );
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new CalculatedFloatParameterBuilder<CalculatedAnalogMaxProcessValueLimitParameter>();
            return builder;
        }
    }
}

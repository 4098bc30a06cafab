/*
 * Supplies the allowed range for the calculated analog minimum value. The lower bound comes from
 * the limit description's value minimum; the upper bound is the stored maximum, a long, scaled by
 * Factor. The constructor registers the callback on the wrapped parameter, and SetBaseLimits must
 * be called first or the lower bound is 0.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OTxxx.Utils;

namespace Ralrarex.Plugins.Sensors.OTxxx.Parameter
{
    public class CalculatedAnalogMinValueLimitParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
    {
        /// <summary>
        /// Lower bound of the range, taken from ValueMinLimit rather than the process minimum.
        /// </summary>
        private double _lowerLimit;

        public CalculatedAnalogMinValueLimitParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            // Routes the wrapped parameter's range calculation to this class.
            parameter.CalcLimiterFunc = CalcLimiterFunc;
        }

        public void SetBaseLimits(AnalogOutputLimitDescription limiterDescription)
        {
            _lowerLimit = limiterDescription.ValueMinLimit;
        }

        private INumericLimiter CalcLimiterFunc(global::System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> sourceParameters)
        {
            // Throws if the sources hold no maximum value parameter; e.g. a stored maximum of 200
            // with a Factor of 0.1 gives an upper bound of 20.
            var upper = sourceParameters
                .OfType<AnalogOutputMaxValueLongParameter>()
                .First()
                .Value * Factor; // we have to use adjusted value here, because the analog range values are fixed

            // A lower bound above the scaled maximum is passed through unchecked.
            return new NumericLimiter(_lowerLimit, upper);
        }

        /// <summary>
        /// Returns a plain builder; the caller supplies id and title.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
            => new CalculatedFloatParameterBuilder<CalculatedAnalogMinValueLimitParameter>();
    }
}

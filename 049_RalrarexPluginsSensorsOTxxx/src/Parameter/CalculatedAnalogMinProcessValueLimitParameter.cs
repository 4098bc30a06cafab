/*
 * Supplies the allowed range for the calculated analog minimum process value. The lower bound
 * comes from the device's limit description and the upper bound from the current maximum process
 * value. The constructor hooks the limiter callback into the wrapped parameter. SetBaseLimits must
 * run before the range is computed, otherwise the lower bound stays 0.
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
    public class CalculatedAnalogMinProcessValueLimitParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
    {
        /// <summary>
        /// Lower bound of the range; 0 until SetBaseLimits stores the description's process
        /// minimum.
        /// </summary>
        private double _lowerLimit;

        public CalculatedAnalogMinProcessValueLimitParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            // Replaces the wrapped parameter's limiter callback, so its range is computed here
            // from its source parameters.
            parameter.CalcLimiterFunc = CalcLimiterFunc;
        }

        public void SetBaseLimits(AnalogOutputLimitDescription limiterDescription)
        {
            _lowerLimit = limiterDescription.ProcessMinLimit;
        }

        private INumericLimiter CalcLimiterFunc(global::System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> sourceParameters)
        {
            // First throws if no maximum process value parameter is among the sources; with a base
            // minimum of 4 and a current maximum of 20, the range is 4 to 20.
            var upper = sourceParameters
                .OfType<AnalogOutputMaxProcessValueParameter>()
                .First()
                .Value;

            // The upper bound follows the maximum's live value, so the range shifts whenever the
            // maximum changes.
            return new NumericLimiter(_lowerLimit, upper);
        }

        /// <summary>
        /// Returns a plain builder; id, title and limits are set elsewhere.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
            => new CalculatedFloatParameterBuilder<CalculatedAnalogMinProcessValueLimitParameter>();
    }
}

/*
 * Decorates a calculated float parameter so its factor and number format come from the speed
 * resolution. The factor is still guarded by the position direction parameter's state. The
 * constructor installs both calculations on the wrapped parameter, and GetBuilder registers the
 * two source parameters that CalcFactor looks up.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.GCAxx.Parameters
{
    public class SpeedSignalAttributesProvidingParameter : CalculatedFloatParameterDecoratorBase,
        ISpeedSignalAttributesProvidingParameter
    {
        public SpeedSignalAttributesProvidingParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            // Assigning these delegates hands the wrapped parameter's factor and format
            // calculations to this decorator.
            parameter.CalcFactorFunc = CalcFactor;
            parameter.CalcNumberFormatFunc = CalcNumberFormat;
        }

        /// <summary>
        /// The format is derived from the factor's order of magnitude, so it always agrees with the
        /// factor, including the fallback.
        /// </summary>
        private NumberFormat CalcNumberFormat(ICollection<IDeviceParameter> sourceParameters) =>
            new OrderOfMagnitude(CalcFactor(sourceParameters)).ToNumberFormat();

        private double CalcFactor(ICollection<IDeviceParameter> sourceParameters)
        {
            var factorParam = GetSourceParameter<ISpeedResolutionParameter>();
            var directionParam = GetSourceParameter<IPositionDirectionParameter>();

            // The sourceParameters argument is not read. The speed resolution is used only when
            // the position direction shows neither error state. For example, a resolution of 0.5
            // gives 0.5, while NoFactorsFound or InvalidDirection gives 1.0.
            return !directionParam.IsStateActive(PositionDirectionParameter.States.NoFactorsFound) &&
                   !directionParam.IsStateActive(PositionDirectionParameter.States.InvalidDirection)
                ? factorParam.ScaledValue
                : 1.0; // Fallback
        }

        public static IDeviceParameterBuilder GetBuilder() =>
            new CalculatedFloatParameterBuilder<SpeedSignalAttributesProvidingParameter>()
                .WithSourceParameter<ISpeedResolutionParameter>()
                .WithSourceParameter<IPositionDirectionParameter>();
    }
}

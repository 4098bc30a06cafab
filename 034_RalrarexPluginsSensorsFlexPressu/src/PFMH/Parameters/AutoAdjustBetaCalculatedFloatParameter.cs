/*
 * Defines a calculated float parameter built on the PScale base, with a builder that registers it
 * under the variable id AutoAdjustBeta and shows it to users as "Sensor offset" in dynamic decimal
 * format.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class AutoAdjustBetaCalculatedFloatParameter : PScaleFloatParameterBase
    {
        /// <summary>
        /// Wraps the given calculated parameter and always passes true as the base class's second
        /// argument.
        /// </summary>
        public AutoAdjustBetaCalculatedFloatParameter(CalculatedFloatParameter parameter) 
            : base(parameter, true) { }

        /// <summary>
        /// Each call returns a new, separately configured builder for this parameter type.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<AutoAdjustBetaCalculatedFloatParameter>()
                .WithVariableId("AutoAdjustBeta")
                .WithTitle("Sensor offset")
                .WithNumberFormat(NumberFormat.DynamicDecimal);
        }
    }
}

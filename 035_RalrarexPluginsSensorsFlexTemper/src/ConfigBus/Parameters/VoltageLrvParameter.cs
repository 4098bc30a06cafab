/*
 * Defines the float parameter for the input voltage mapped to the 4 mA end of the range. It is a
 * decorator around a FloatParameter, plus a static builder that describes the parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class VoltageLrvParameter : FloatParameterDecoratorBase, IVoltageLrvParameter
    {
        public VoltageLrvParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Returns a fresh builder on each call, keyed to InputValueLrvMv. Values carry the
        /// millivolt unit and show two decimals, against the four used for the temperature end
        /// points.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
            => new FloatParameterBuilder<VoltageLrvParameter>()
                .WithVariableId("InputValueLrvMv")
                .WithTitle("Voltage at 4 mA (LRV)")
                .WithUnit(Unit.Millivolt)
                .WithNumberFormat(NumberFormat.TwoDecimal);
    }
}

/*
 * Defines the float parameter for the input voltage mapped to the 20 mA end of the range. It is a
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
    public class VoltageUrvParameter : FloatParameterDecoratorBase, IVoltageUrvParameter
    {
        public VoltageUrvParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Returns a fresh builder on each call, keyed to InputValueUrvMv. It matches the 4 mA
        /// voltage builder: millivolt unit and two decimals.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
            => new FloatParameterBuilder<VoltageUrvParameter>()
                .WithVariableId("InputValueUrvMv")
                .WithTitle("Voltage at 20 mA (URV)")
                .WithUnit(Unit.Millivolt)
                .WithNumberFormat(NumberFormat.TwoDecimal);
    }
}

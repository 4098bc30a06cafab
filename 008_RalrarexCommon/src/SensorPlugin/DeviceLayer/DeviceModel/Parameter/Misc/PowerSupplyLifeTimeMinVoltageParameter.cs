/*
 * Float parameter for one slot of the shared "V_PowerSupplyVoltage" variable. It has the same
 * title as the resettable minimum, so the sub-index alone separates the two.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply
{
    public class PowerSupplyLifeTimeMinVoltageParameter : FloatParameterDecoratorBase, IPowerSupplyLifeTimeMinVoltageParameter
    {
        public PowerSupplyLifeTimeMinVoltageParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 4 holds the lifetime minimum, shown in volts with one decimal and a 2000
            // ms update interval. The sibling slots are 2, 3 and 5, so this value must not repeat
            // any of them.
            return new FloatParameterBuilder<PowerSupplyLifeTimeMinVoltageParameter>
            {
                Id = "V_PowerSupplyVoltage",
                SubIndex = 4,
                UpdateIntervalMs = 2000,
                Title = "Minimum",
                NumberFormat = NumberFormat.OneDecimal,
                Unit = Unit.Volt
            };
        }
    }
}

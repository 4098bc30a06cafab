/*
 * Float parameter for one slot of the shared "V_PowerSupplyVoltage" variable. It has the same
 * title as the lifetime maximum, so the sub-index alone separates the two.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply
{
    public class PowerSupplyResettableMaxVoltageParameter : FloatParameterDecoratorBase, IPowerSupplyResettableMaxVoltageParameter
    {
        public PowerSupplyResettableMaxVoltageParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 3 holds the resettable maximum, shown in volts with one decimal and a 2000
            // ms update interval. The sibling slots are 2, 4 and 5, so this value must not repeat
            // any of them.
            return new FloatParameterBuilder<PowerSupplyResettableMaxVoltageParameter>
            {
                Id = "V_PowerSupplyVoltage",
                SubIndex = 3,
                UpdateIntervalMs = 2000,
                Title = "Maximum",
                NumberFormat = NumberFormat.OneDecimal,
                Unit = Unit.Volt
            };
        }
    }
}

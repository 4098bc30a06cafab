/*
 * Float parameter for one slot of the shared "V_PowerSupplyVoltage" variable. The lifetime and
 * resettable minimum and maximum classes differ only in sub-index, because their titles repeat
 * "Minimum" and "Maximum".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply
{
    public class PowerSupplyLifeTimeMaxVoltageParameter : FloatParameterDecoratorBase, IPowerSupplyLifeTimeMaxVoltageParameter
    {
        public PowerSupplyLifeTimeMaxVoltageParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 5 holds the lifetime maximum, shown in volts with one decimal and a 2000
            // ms update interval. Changing the sub-index would point at a sibling's slot.
            return new FloatParameterBuilder<PowerSupplyLifeTimeMaxVoltageParameter>
            {
                Id = "V_PowerSupplyVoltage",
                SubIndex = 5,
                UpdateIntervalMs = 2000,
                Title = "Maximum",
                NumberFormat = NumberFormat.OneDecimal,
                Unit = Unit.Volt
            };
        }
    }
}

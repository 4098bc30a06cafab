/*
 * Float parameter for one slot of the shared "V_PowerSupplyVoltage" variable. It has the same
 * title as the lifetime minimum, so the sub-index alone separates the two.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply
{
    public class PowerSupplyResettableMinVoltageParameter : FloatParameterDecoratorBase, IPowerSupplyResettableMinVoltageParameter
    {
        public PowerSupplyResettableMinVoltageParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 2 holds the resettable minimum, the lowest slot of the four voltage
            // parameters. It is shown in volts with one decimal and a 2000 ms update interval.
            return new FloatParameterBuilder<PowerSupplyResettableMinVoltageParameter>
            {
                Id = "V_PowerSupplyVoltage",
                SubIndex = 2,
                UpdateIntervalMs = 2000,
                Title = "Minimum",
                NumberFormat = NumberFormat.OneDecimal,
                Unit = Unit.Volt
            };
        }
    }
}

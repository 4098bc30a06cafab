/*
 * Exposes the supply voltage as a float device parameter. GetBuilder configures a float builder
 * for this class, reading variable V_PowerSupplyVoltage at sub-index 1 in volts. The constructor
 * wraps the built float parameter in the decorator base, which sits behind the voltage interface.
 */
using System.Diagnostics.CodeAnalysis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class ActualPowerSupplyVoltageParameter
        : FloatParameterDecoratorBase, IActualPowerSupplyVoltageParameter
    {
        public ActualPowerSupplyVoltageParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The value refreshes every 2000 ms (2 s), and NumberFormat.OneDecimal sets one
            // decimal place for display; the other float readings in this group set no
            // NumberFormat.
            var builder = new FloatParameterBuilder<ActualPowerSupplyVoltageParameter>
                {
                    Id = "V_PowerSupplyVoltage",
                    SubIndex = 1,
                    UpdateIntervalMs = 2000,
                    Title = "Power supply voltage",
                    Unit = Unit.Volt,
                    NumberFormat = NumberFormat.OneDecimal,
                }
                ;
            return builder;
        }
    }
}

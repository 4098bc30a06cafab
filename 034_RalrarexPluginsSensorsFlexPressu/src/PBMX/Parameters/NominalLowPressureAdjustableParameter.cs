/*
 * Holds the adjustable zero pressure point as a raw long device value.
 * NominalLowPressureAdjustableCalculatedParameter reads it for display and writes converted user
 * input back into it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    /// <summary>
    /// Adds no behaviour of its own; it is a distinct type so that calculated parameters can find
    /// it through GetSourceParameter.
    /// </summary>
    public class NominalLowPressureAdjustableParameter : LongParameterDecoratorBase
    {
        public NominalLowPressureAdjustableParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Registers the raw adjustable low pressure under its own variable ID.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<NominalLowPressureAdjustableParameter>()
                .WithVariableId("Zero pressure point adjustable")
                .WithTitle("Low pressure");
        }
    }
}

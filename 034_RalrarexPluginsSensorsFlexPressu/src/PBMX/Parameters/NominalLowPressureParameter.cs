/*
 * Holds the nominal zero pressure point as a raw long device value.
 * NominalLowPressureCalculatedParameter converts it into the selected unit for display.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    /// <summary>
    /// A plain decorator whose type lets GetSourceParameter locate the raw nominal low pressure.
    /// </summary>
    public class NominalLowPressureParameter : LongParameterDecoratorBase
    {
        public NominalLowPressureParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Builds the raw parameter under the nominal zero pressure point variable ID.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<NominalLowPressureParameter>()
                .WithVariableId("Nominal zero pressure point")
                .WithTitle("Nominal low pressure");
        }
    }
}

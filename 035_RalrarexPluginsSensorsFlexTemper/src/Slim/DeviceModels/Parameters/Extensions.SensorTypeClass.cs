/*
 * Classifies the sensor type by where its value sits in the SensorTypeClass enum, so both checks
 * depend on the order of the enum's members rather than on a list of named types.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    internal static partial class Extensions
    {
        /// <summary>
        /// Returns true for Pt1000_Europe and for every member declared before it. A new RTD type
        /// has to sit at or before that member to be counted.
        /// </summary>
        public static bool IsRtd(this SensorTypeClassParameter p)
        {
            return p.Value <= SensorTypeClass.Pt1000_Europe;
        }

        /// <summary>
        /// Returns true for Potmeter and for every member declared after it.
        /// </summary>
        public static bool IsOhmOrPotmeter(this SensorTypeClassParameter p)
        {
            return p.Value >= SensorTypeClass.Potmeter;
        }
    }
}

/*
 * Declares a zero-position parameter read from device value "V_ZeroPosition" at sub-index 1, in
 * millimetres with a factor of 1, and otherwise behaving exactly like ZeroPositionParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.OMxx.Parameters
{
    public class AlternativeZeroPositionParameter: ZeroPositionParameter
    {
        public AlternativeZeroPositionParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The builder produces instances of this type from a LongParameter, which the constructor
        /// passes unchanged to the base class.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<AlternativeZeroPositionParameter>
        {
            Id = "V_ZeroPosition",
            SubIndex = 1,
            Title = "Zero position",
            Unit = Unit.Millimeter,
            NumberFormat = NumberFormat.General,
            Factor = 1
        };
    }
}

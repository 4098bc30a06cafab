/*
 * Wraps a long parameter as the RTD sensor type parameter. Its builder ties the parameter to the
 * variable id "Sensor Type" and to the states of the nested RtdSensorType enum.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters
{
    public class RtdSensorTypeParameter : LongParameterDecoratorBase, IRtdSensorTypeParameter
    {
        public RtdSensorTypeParameter(LongParameter parameter)
            : base(parameter)
        {}

        public static IDeviceParameterBuilder GetBuilder()
            => new LongParameterBuilder<RtdSensorTypeParameter>()
                .WithVariableId("Sensor Type")
                .WithStates<RtdSensorType>();

        public enum RtdSensorType
        {
            PtA3850 = 1,
            /// <summary>
            /// Unnumbered members count on from PtA3850, so PtA3902 is 2 and PtA3920 is 6;
            /// inserting a member shifts every value after it.
            /// </summary>
            PtA3902,
            PtA3916,
            PtA1618,
            PtA1428,
            PtA3920,
            /// <summary>
            /// Pinned at 255, so it is unaffected by the implicit numbering above.
            /// </summary>
            UserSpecified = 255
        }
    }
}

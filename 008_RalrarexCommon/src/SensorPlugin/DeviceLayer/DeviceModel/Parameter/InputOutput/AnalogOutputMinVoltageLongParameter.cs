/*
 * Wraps a LongParameter for the minimum analog output voltage and supplies a builder that says
 * where the value lives and what unit it has.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class AnalogOutputMinVoltageLongParameter : LongParameterDecoratorBase, IAnalogOutputMinVoltageLongParameter
    {
        public AnalogOutputMinVoltageLongParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Uses property initializers rather than the With extension chain: sub-index 3 of
        /// V_PV_2PointScaler, in volts, with no title set.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<AnalogOutputMinVoltageLongParameter>
        {
            Id = "V_PV_2PointScaler",
            SubIndex = 3,
            Unit = Unit.Volt,
        };
    }
}

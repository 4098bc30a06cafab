/*
 * Exposes the long value at sub-index 2 of V_PV_2PointScaler through
 * IAnalogOutputMinProcessValueParameter. The builder sets no title or unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class AnalogOutputMinProcessValueParameter : LongParameterDecoratorBase,
        IAnalogOutputMinProcessValueParameter
    {
        public AnalogOutputMinProcessValueParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 2 sits just below the min voltage at 3. Sub-indices 4 and 5 of the same
            // variable hold the max process value and the max voltage.
            return new LongParameterBuilder<AnalogOutputMinProcessValueParameter>
            {
                Id = "V_PV_2PointScaler",
                SubIndex = 2
            };
        }
    }
}

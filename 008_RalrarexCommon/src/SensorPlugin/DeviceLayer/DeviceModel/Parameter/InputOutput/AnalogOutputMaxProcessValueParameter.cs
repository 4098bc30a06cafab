/*
 * Exposes the long value at sub-index 4 of V_PV_2PointScaler through
 * IAnalogOutputMaxProcessValueParameter. The builder is configured with an object initializer and
 * sets no title or unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class AnalogOutputMaxProcessValueParameter : LongParameterDecoratorBase,
        IAnalogOutputMaxProcessValueParameter
    {
        public AnalogOutputMaxProcessValueParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The sibling builders use other sub-indices of V_PV_2PointScaler: 2 is the min
            // process value, 3 the min voltage and 5 the max voltage.
            return new LongParameterBuilder<AnalogOutputMaxProcessValueParameter>
            {
                Id = "V_PV_2PointScaler",
                SubIndex = 4
            };
        }
    }
}

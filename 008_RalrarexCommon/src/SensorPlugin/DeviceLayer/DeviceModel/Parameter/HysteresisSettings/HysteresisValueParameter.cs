/*
 * Wraps a float device parameter as the hysteresis value, read from sub-index 1 of
 * V_SSC_HysteresisSettings. The builder sets only the address and the title, with no unit and no
 * update interval, and the constructor passes the FloatParameter straight to the base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Hysteresis
{
    public class HysteresisValueParameter : FloatParameterDecoratorBase, IHysteresisValueParameter
    {
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<HysteresisValueParameter>
            {
                Id = "V_SSC_HysteresisSettings",
                SubIndex = 1,
                Title = "Hysteresis value"
            };
        }

        public HysteresisValueParameter(FloatParameter parameter) : base(parameter)
        {
        }
    }
}

/*
 * Exposes the lower output point of the process value two point scaler as a float parameter,
 * wrapped by the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Pv2PointScaler {
    public class MinOutputPointParameter : FloatParameterDecoratorBase, IMinOutputPointParameter {
        public static IDeviceParameterBuilder GetBuilder () {
            // Reads sub index 2 of V_PV_2PointScaler with no unit set; the maximum output point
            // uses sub index 4 of the same variable.
            return new FloatParameterBuilder<MinOutputPointParameter> () {
                Id = "V_PV_2PointScaler", SubIndex = 2, Title = "Min. output point"
            };
        }

        public MinOutputPointParameter (FloatParameter parameter) : base (parameter) {
        }
    }
}

/*
 * Exposes the upper output point of the process value two point scaler as a float parameter,
 * wrapped by the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Pv2PointScaler {
    public class MaxOutputPointParameter : FloatParameterDecoratorBase, IMaxOutputPointParameter {
        public static IDeviceParameterBuilder GetBuilder () {
            // Reads sub index 4 of V_PV_2PointScaler with no unit set; the minimum output point
            // uses sub index 2 of the same variable.
            return new FloatParameterBuilder<MaxOutputPointParameter> () {
                Id = "V_PV_2PointScaler", SubIndex = 4, Title = "Max. output point"
            };
        }

        public MaxOutputPointParameter (FloatParameter parameter) : base (parameter) {
        }
    }
}

/*
 * Exposes whether the two point scaler's output characteristic is inverted, as a state parameter
 * at sub index 10 of V_PV_2PointScaler.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Pv2PointScaler {
    public class OutputCharacteristicParameter : StateParameterDecoratorBase, IOutputCharacteristicParameter {
        public static IDeviceParameterBuilder GetBuilder () {
            return new StateParameterBuilder<OutputCharacteristicParameter> () {
                Id = "V_PV_2PointScaler", SubIndex = 10, Title = "Inverted characteristic"
            };
        }

        public OutputCharacteristicParameter (StateParameter parameter) : base (parameter) {
        }

        /// <summary>
        /// Gives names to the raw values 0 and 1 as Normal and Inverted; the builder itself defines
        /// no overwriting states.
        /// </summary>
        public enum States {
            Normal = 0,
            Inverted = 1
        };
    }
}

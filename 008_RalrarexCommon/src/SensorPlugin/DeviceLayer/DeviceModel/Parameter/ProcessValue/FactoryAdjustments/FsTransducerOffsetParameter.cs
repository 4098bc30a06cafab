/*
 * Exposes the offset from the factory calibration settings as a float parameter in millivolt per
 * volt, wrapping a FloatParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ProcessValue.FactoryAdjustments {
    public class FsTransducerOffsetParameter : FloatParameterDecoratorBase, IFsTransducerOffsetParameter {
        /// <summary>
        /// Reads sub index 3 of V_FS_TransducerCalibrationSettings with no update interval, unlike
        /// the customer offset builder, which passes 1_000 ms.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder () {
            return new FloatParameterBuilder<FsTransducerOffsetParameter> () {
                Id = "V_FS_TransducerCalibrationSettings", SubIndex = 3, Title = "Offset", Unit = Unit.MilliVoltPerVolt
            };
        }

        public FsTransducerOffsetParameter (FloatParameter parameter) : base (parameter) {
        }
    }
}

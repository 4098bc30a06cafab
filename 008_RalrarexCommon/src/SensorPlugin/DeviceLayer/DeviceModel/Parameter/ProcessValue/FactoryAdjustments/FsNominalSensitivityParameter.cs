/*
 * Exposes the nominal sensitivity from the factory calibration settings as a float parameter in
 * millivolt per volt, wrapping a FloatParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ProcessValue.FactoryAdjustments {
    public class FsNominalSensitivityParameter : FloatParameterDecoratorBase, IFsNominalSensitivityParameter {
        /// <summary>
        /// Reads sub index 2 of V_FS_TransducerCalibrationSettings and sets no UpdateIntervalMs,
        /// unlike its customer counterpart, so the builder keeps whatever interval it has by
        /// default.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder () {
            return new FloatParameterBuilder<FsNominalSensitivityParameter> () {
                Id = "V_FS_TransducerCalibrationSettings", SubIndex = 2, Title = "Nominal sensitivity", Unit = Unit.MilliVoltPerVolt
            };
        }

        public FsNominalSensitivityParameter (FloatParameter parameter) : base (parameter) {
        }
    }
}

/*
 * Exposes the nominal process value from the factory calibration settings as a long parameter in
 * parts per thousand, wrapping a LongParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ProcessValue.FactoryAdjustments {
    public class FsNominalProcessValueParameter : LongParameterDecoratorBase, IFsNominalProcessValueParameter {
        /// <summary>
        /// Mirrors the customer version but reads V_FS_TransducerCalibrationSettings at sub index
        /// 1; sub indexes 2 to 4 of that variable belong to the other Fs parameters.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder () {
            return new LongParameterBuilder<FsNominalProcessValueParameter> () {
                Id = "V_FS_TransducerCalibrationSettings", SubIndex = 1, Title = "Nominal process value", Unit = Unit.PartsPerThousand
            };
        }

        public FsNominalProcessValueParameter (LongParameter parameter) : base (parameter) {
        }
    }
}

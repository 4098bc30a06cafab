/*
 * Exposes the nominal sensitivity from the customer transducer settings as a float parameter in
 * millivolt per volt, wrapping a FloatParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ProcessValue.CustomerAdjustments {
    public class CsNominalSensitivityParameter : FloatParameterDecoratorBase, ICsNominalSensitivityParameter {
        /// <summary>
        /// Targets sub index 2 of V_FS_TransducerCustomSettings and passes an update interval of
        /// 1_000 ms to the builder, which the factory sensitivity builder leaves unset.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder () {
            return new FloatParameterBuilder<CsNominalSensitivityParameter> () {
                Id = "V_FS_TransducerCustomSettings",
                    SubIndex = 2,
                    Title = "Nominal sensitivity",
                    Unit = Unit.MilliVoltPerVolt,
                    UpdateIntervalMs = 1_000
            };
        }

        public CsNominalSensitivityParameter (FloatParameter parameter) : base (parameter) {
        }
    }
}

/*
 * Exposes the offset from the customer transducer settings as a float parameter in millivolt per
 * volt, wrapping a FloatParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ProcessValue.CustomerAdjustments {
    public class CsTransducerOffsetParameter : FloatParameterDecoratorBase, ICsTransducerOffsetParameter {
        /// <summary>
        /// Targets sub index 3 of V_FS_TransducerCustomSettings and, like the Cs sensitivity
        /// builder, passes an update interval of 1_000 ms; the factory offset builder passes none.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder () {
            return new FloatParameterBuilder<CsTransducerOffsetParameter> () {
                Id = "V_FS_TransducerCustomSettings",
                    SubIndex = 3,
                    Title = "Offset",
                    Unit = Unit.MilliVoltPerVolt,
                    UpdateIntervalMs = 1_000
            };
        }

        public CsTransducerOffsetParameter (FloatParameter parameter) : base (parameter) {
        }
    }
}

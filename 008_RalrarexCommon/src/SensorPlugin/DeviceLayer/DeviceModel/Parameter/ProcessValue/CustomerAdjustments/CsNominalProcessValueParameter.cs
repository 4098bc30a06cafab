/*
 * Exposes the nominal process value from the customer transducer settings as a long parameter in
 * parts per thousand. It does this by wrapping a LongParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ProcessValue.CustomerAdjustments {
    public class CsNominalProcessValueParameter : LongParameterDecoratorBase, ICsNominalProcessValueParameter {
        /// <summary>
        /// Returns a new builder on every call, aimed at sub index 1 of
        /// V_FS_TransducerCustomSettings; the Cs sensitivity and offset parameters read the same
        /// variable at sub indexes 2 and 3.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder () {
            return new LongParameterBuilder<CsNominalProcessValueParameter> () {
                Id = "V_FS_TransducerCustomSettings", SubIndex = 1, Title = "Nominal process value", Unit = Unit.PartsPerThousand
            };
        }

        public CsNominalProcessValueParameter (LongParameter parameter) : base (parameter) {
        }
    }
}

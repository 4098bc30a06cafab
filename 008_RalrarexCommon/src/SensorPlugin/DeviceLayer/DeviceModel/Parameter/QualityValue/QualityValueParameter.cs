/*
 * Exposes the device's quality value, read from sub index 1 of V_QualityValue, as a long parameter
 * with no unit, wrapped by the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.QualityValue {
    public class QualityValueParameter : LongParameterDecoratorBase, IQualityValueParameter {
        public static IDeviceParameterBuilder GetBuilder () {
            // Uses the fluent builder extensions instead of an object initializer and returns a
            // new builder on each call, with only the variable id, sub index and title set.
            return new LongParameterBuilder<QualityValueParameter> ().WithVariableId ("V_QualityValue").WithSubIndex (1).WithTitle ("Quality value");
        }

        public QualityValueParameter (LongParameter parameter) : base (parameter) {
        }
    }
}

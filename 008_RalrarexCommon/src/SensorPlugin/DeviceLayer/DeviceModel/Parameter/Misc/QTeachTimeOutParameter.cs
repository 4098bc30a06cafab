/*
 * Exposes the qTeach timeout, sub-index 1 of V_TeachLockSettings, as a long parameter counted in
 * minutes. The class only forwards the wrapped parameter to its decorator base and supplies a
 * builder that describes it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class QTeachTimeOutParameter : LongParameterDecoratorBase,
        IQTeachTimeOutParameter
    {
        public QTeachTimeOutParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Limits of 0 and 255 give a span of 256 whole minutes, the range of one unsigned
            // byte.
            return new LongParameterBuilder<QTeachTimeOutParameter>()
                .WithVariableId("V_TeachLockSettings")
                .WithSubIndex(1)
                .WithTitle("qTeach timeout")
                .WithUnit(Unit.Minute)
                .WithMinLimit(0.0)
                .WithMaxLimit(255.0);
        }
    }
}

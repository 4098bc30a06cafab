/*
 * Describes the remote operation value as a float parameter; unlike the neighbouring classes,
 * GetBuilder fills the builder through object-initializer properties instead of With calls.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Remote
{
    public class RemoteSignalValueParameter : FloatParameterDecoratorBase, IRemoteSignalValueParameter
    {
        public RemoteSignalValueParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 3 of V_PV1_RemoteOperation, in mV/V; no number format or limits are set.
            return new FloatParameterBuilder<RemoteSignalValueParameter>
            {
                Id = "V_PV1_RemoteOperation",
                SubIndex = 3,
                Title = "Value",
                Unit = Unit.MilliVoltPerVolt
            };
        }
    }
}

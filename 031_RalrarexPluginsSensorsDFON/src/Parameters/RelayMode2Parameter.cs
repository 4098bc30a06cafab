/*
 * Defines the relay 2 mode parameter on the same pattern as relay 1, but over the "Relay_Mode_2"
 * variable, with an empty marker interface for lookup by type.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;


namespace Ralrarex.Plugins.Sensors.DFON.Parameters
{
    public interface IRelayMode2Parameter : ILongParameter
    {
    }

    public class RelayMode2Parameter : RelayModeParameterBase, IRelayMode2Parameter
    {
        public RelayMode2Parameter(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// Unlike relay 1, this builder maps raw 4, to ReflectRelay1, whose enum value is 6. That
        /// covers raw 0 to 6, and raw 5 and 6 still fall on the error-indication states numbered 4
        /// and 5.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<RelayMode2Parameter>()
                .WithTitle("Relay 2 mode")
                .WithVariableId("Relay_Mode_2")
                .WithState(0L, States.AlwaysOpen)
                .WithState(1L, States.AlwaysClosed)
                .WithState(2L, States.NormallyOpen)
                .WithState(3L, States.NormallyClosed)
                .WithState(4L, States.ReflectRelay1)
                .WithState(5L, States.ErrorIndicationNormallyOpen)
                .WithState(6L, States.ErrorIndicationNormallyClosed);
    }
}

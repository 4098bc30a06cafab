/*
 * Defines the relay 1 mode parameter. It reuses the States enum from RelayModeParameterBase, and
 * its builder maps raw codes of "Relay_Mode_1" onto those states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;


namespace Ralrarex.Plugins.Sensors.DFON.Parameters
{
    public interface IRelayMode1Parameter : ILongParameter
    {
    }

    public class RelayMode1Parameter : RelayModeParameterBase, IRelayMode1Parameter
    {
        public RelayMode1Parameter(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// Raw codes are paired explicitly because they do not match the enum numbers. Raw 5 maps
        /// to ErrorIndicationNormallyOpen (enum 4) and raw 6 to ErrorIndicationNormallyClosed (enum
        /// 5). No raw 4 is mapped for relay 1.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<RelayMode1Parameter>()
                .WithTitle("Relay 1 mode")
                .WithVariableId("Relay_Mode_1")
                .WithState(0L, States.AlwaysOpen)
                .WithState(1L, States.AlwaysClosed)
                .WithState(2L, States.NormallyOpen)
                .WithState(3L, States.NormallyClosed)
                .WithState(5L, States.ErrorIndicationNormallyOpen)
                .WithState(6L, States.ErrorIndicationNormallyClosed);
    }
}

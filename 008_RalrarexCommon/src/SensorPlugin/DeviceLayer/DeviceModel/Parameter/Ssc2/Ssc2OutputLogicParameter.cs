/*
 * Defines the SSC2 output logic as a long parameter on sub-index 11 of V_Switch_Output_Settings,
 * with its state table given as explicit DeviceState pairs.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.SscOutputSettingsParameterBase.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc
{
    public class Ssc2OutputLogicParameter : SscOutputSettingsParameterBase, ISsc2OutputLogicParameter
    {
        public Ssc2OutputLogicParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The other builders here call WithState once per value, but this one passes all four
        /// states at once through WithOverwritingStates. Raw 0 is Pnp, 1 is Npn, 2 is PushPull and
        /// 3 is Disabled, with the names taken from SscOutputSettingsParameterBase.States.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc2OutputLogicParameter>()
            .WithTitle("Logic")
            .WithVariableId("V_Switch_Output_Settings")
            .WithSubIndex(11)
            .WithOverwritingStates(
                new DeviceState(0, Pnp),
                new DeviceState(1, Npn),
                new DeviceState(2, PushPull),
                new DeviceState(3, Disabled));
    }
}

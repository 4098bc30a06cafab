/*
 * Describes the Ssc1 output logic as a long parameter whose raw values are given states from
 * SscOutputSettingsParameterBase.States. The class adds only a constructor and the static builder;
 * everything else comes from that base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc
{
    public class Ssc1OutputLogicParameter : SscOutputSettingsParameterBase, ISsc1OutputLogicParameter
    {
        public Ssc1OutputLogicParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 1 of V_Switch_Output_Settings. The four pairs are passed together through
            // WithOverwritingStates instead of separate WithState calls: raw 0 is Pnp, 1 is Npn, 2
            // is PushPull and 3 is Disabled.
            return new LongParameterBuilder<Ssc1OutputLogicParameter>().WithTitle("Logic")
                .WithVariableId("V_Switch_Output_Settings")
                .WithSubIndex(1)
                .WithOverwritingStates(
                    new DeviceState(
                        0,
                        SscOutputSettingsParameterBase.States.Pnp),
                    new DeviceState(
                        1,
                        SscOutputSettingsParameterBase.States.Npn),
                    new DeviceState(
                        2,
                        SscOutputSettingsParameterBase.States.PushPull),
                    new DeviceState(
                        3,
                        SscOutputSettingsParameterBase.States.Disabled));
        }
    }
}

/*
 * Models the Ssc1 source selection as a long parameter whose behaviour comes from
 * SscConductivitySourceParameterBase. GetBuilder binds it to V_Switch_SourceSettings at sub-index
 * 1 and supplies its own state list, and the constructor wraps the built LongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class Ssc1SourceParameter : SscConductivitySourceParameterBase, ISsc1SourceParameter
{
    public Ssc1SourceParameter(LongParameter parameter) : base(parameter) { }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Ssc1SourceParameter>()
            .WithVariableId("V_Switch_SourceSettings")
            .WithSubIndex(1)
            .WithTitle("Source")
            .WithOverwritingStates(new[]
            {
                new DeviceState(0, SscConductivitySourceParameterBase.ConductivityStates.Conductivity, null),
                new DeviceState(1, SscConductivitySourceParameterBase.ConductivityStates.Concentration, null),
                new DeviceState(2, SscConductivitySourceParameterBase.ConductivityStates.Temperature, null)
            });
    }
}

/*
 * Binds a long-valued device parameter to the source selection and supplies the builder that
 * declares it. The builder addresses variable V_Switch_SourceSettings at sub-index 11 and titles
 * it Source. It maps raw values 0, 1 and 2 to the Conductivity, Concentration and Temperature
 * members of the base enum. Value 3, ConductivityOrConcentration, gets no state here.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class Ssc2SourceParameter : SscConductivitySourceParameterBase, ISsc2SourceParameter
{
    public Ssc2SourceParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Raw values equal the enum members' numeric values, so a raw 2 reads as Temperature.
        return new LongParameterBuilder<Ssc2SourceParameter>()
            .WithVariableId("V_Switch_SourceSettings")
            .WithSubIndex(11)
            .WithTitle("Source")
            .WithOverwritingStates(new[]
            {
                new DeviceState(0, SscConductivitySourceParameterBase.ConductivityStates.Conductivity),
                new DeviceState(1, SscConductivitySourceParameterBase.ConductivityStates.Concentration),
                new DeviceState(2, SscConductivitySourceParameterBase.ConductivityStates.Temperature)
            });
    }

}

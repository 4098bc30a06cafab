/*
 * Attaches the range selection switch and the standard and advanced temperature compensation
 * parameters for two ranges. It replaces the selection's states with values 0, 1 and 2 mapped to
 * Disable, Range1 and Range2. These are the states the switch chart conditions test through
 * GetRangeVisCondition.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;

public class PACxxTemperatureCompensationAddition : ConductivityDeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        //Temp. comp. selection switch
        DeviceModel.AttachParameter<ForceSelectionRangeParameter>().WithOverwritingStates(new DeviceState[]
        {
            new(0, ForceSelectionRangeParameter.States.Disable, null),
            new(1, ForceSelectionRangeParameter.States.Range1, null),
            new(2, ForceSelectionRangeParameter.States.Range2, null)
        });

        //Standard temp. comp. range1
        DeviceModel.AttachParameter<TemperatureCompensationRange1Parameter>();
        DeviceModel.AttachParameter<AdvancedTemperatureCompensationRange1Parameter>();
        // Both target temperature parameters take their unit from
        // TemperatureUnitDescriptorParameter, so that parameter must be attachable when this runs.
        DeviceModel.AttachParameter<AdvancedTemperatureCompensationRange1TargetTemperatureParameter>()
            .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();

        //Standard temp. comp. range2
        DeviceModel.AttachParameter<TemperatureCompensationRange2Parameter>();
        DeviceModel.AttachParameter<AdvancedTemperatureCompensationRange2Parameter>();
        DeviceModel.AttachParameter<AdvancedTemperatureCompensationRange2TargetTemperatureParameter>()
            .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
    }
}

/*
 * Registers the extra input settings on the conductivity device model. It adds damping times for
 * conductivity and temperature, both with the shared PAC damping-time settings, an offset for each
 * quantity and an installation factor. The temperature offset takes its unit from the temperature
 * unit descriptor parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;

public class AdditionalInputSettingsAddition : ConductivityDeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        DeviceModel.AttachParameter<DampingTimeConductivityParameterParameter>()
            .WithPacDampingTimeSettings();
        DeviceModel.AttachParameter<DampingTimeTemperatureParameter>()
            .WithPacDampingTimeSettings();
        DeviceModel.AttachParameter<ConductivityOffsetParameter>();
        DeviceModel.AttachParameter<TemperatureOffsetParameter>()
            .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
        DeviceModel.AttachParameter<InstallationFactorParameter>();
    }
}

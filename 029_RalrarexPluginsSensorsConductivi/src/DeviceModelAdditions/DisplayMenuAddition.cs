/*
 * Attaches the display-menu parameters to the conductivity device model: layout, language,
 * backlight, passkey, and the warning and error limit settings. The four limit values take their
 * unit from ConcentrationConductivityUnitDescriptorParameter and their factor from
 * DisplayLimitFactorDescriptorParameter. All other parameters are attached without builder
 * settings.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions
{
    public class DisplayMenuAddition : ConductivityDeviceModelAdditionBase
    {
        public override void AttachParameters()
        {
			// Parameters in this block carry no builder settings and are attached in the listed
			// order.
			DeviceModel.AttachParameter<DisplayLayoutParameter>();
			DeviceModel.AttachParameter<DisplayLanguageParameter>();
			DeviceModel.AttachParameter<DisplayMenuTimeoutParameter>();
			DeviceModel.AttachParameter<BacklightColorParameter>();
			DeviceModel.AttachParameter<BacklightIntensityParameter>();
			DeviceModel.AttachParameter<DisplayOrientationParameter>();
			DeviceModel.AttachParameter<DisplayMaxDecimalsParameter>();
			DeviceModel.AttachParameter<DisplayPassKeyEnableParameter>();
			DeviceModel.AttachParameter<DisplayPasskeyParameter>();
			DeviceModel.AttachParameter<DisplayWarningsEnableParameter>();
			// Attached ahead of the four limit parameters below, which name it as their factor
			// provider.
			DeviceModel.AttachParameter<DisplayLimitFactorDescriptorParameter>();

			// The warning group attaches low and high limits, each with a unit and factor source,
			// followed by low and high indication and colour parameters.
			DeviceModel.AttachParameter<DisplayWarningLowLimitParameter>()
				.WithUnitProvidingParameter<ConcentrationConductivityUnitDescriptorParameter>()
				.WithFactorProvidingParameter<DisplayLimitFactorDescriptorParameter>();

			DeviceModel.AttachParameter<DisplayWarningHighLimitParameter>()
				.WithUnitProvidingParameter<ConcentrationConductivityUnitDescriptorParameter>()
				.WithFactorProvidingParameter<DisplayLimitFactorDescriptorParameter>();
			DeviceModel.AttachParameter<DisplayLowWarningIndicationParameter>();
			DeviceModel.AttachParameter<DisplayHighWarningIndicationParameter>();
			DeviceModel.AttachParameter<DisplayLowWarningColorParameter>();
			DeviceModel.AttachParameter<DisplayHighWarningColorParameter>();

			// The error group mirrors the warning group, using the same unit and factor providers
			// for its low and high limits.
			DeviceModel.AttachParameter<DisplayErrorLowLimitParameter>()
				.WithUnitProvidingParameter<ConcentrationConductivityUnitDescriptorParameter>()
				.WithFactorProvidingParameter<DisplayLimitFactorDescriptorParameter>();

			DeviceModel.AttachParameter<DisplayErrorHighLimitParameter>()
				.WithUnitProvidingParameter<ConcentrationConductivityUnitDescriptorParameter>()
				.WithFactorProvidingParameter<DisplayLimitFactorDescriptorParameter>();
			DeviceModel.AttachParameter<DisplayLowErrorIndicationParameter>();
			DeviceModel.AttachParameter<DisplayHighErrorIndicationParameter>();
			DeviceModel.AttachParameter<DisplayLowErrorColorParameter>();
			DeviceModel.AttachParameter<DisplayHighErrorColorParameter>();
			// The low and high limit messages are attached last and carry no unit or factor
			// settings.
			DeviceModel.AttachParameter<DisplayLowLimitMessageParameter>();
			DeviceModel.AttachParameter<DisplayHighLimitMessageParameter>();
		}
    }
}

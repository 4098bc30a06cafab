/*
 * Builds the display-settings group of parameter editors for the
 * LocalUserInterfaceMonitoringDocViewModel and LocalUserInterfaceParametrizationDocViewModel
 * documents. Initialization adds nothing unless the device model carries DisplayMenuAddition.
 * Otherwise it adds top-level editors for layout, language, menu timeout, backlight, orientation,
 * decimals and passkey, then three titled sections for warnings, errors and user messages.
 * Choice-type settings get combo-box editors; limits, timeout, passkey and messages get text-box
 * editors.
 */
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Parametrization;

public class DisplayGroupViewModel(IDeviceModelManager deviceModelManager) : ConductivityGroupViewModelBase(deviceModelManager)
{
public override string DisplayName => GroupTitles.Display;
public override int SortingIndex => 4;

public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
{
	// The choice rests only on the document's type and never reads the item argument, so every
	// item gets this group on those two documents.
	return doc is LocalUserInterfaceMonitoringDocViewModel or LocalUserInterfaceParametrizationDocViewModel;
}

protected override void InitializeDeviceGroupComponents()
{
	// Every display parameter below depends on DisplayMenuAddition. Without it this method adds no
	// components and makes none of the GetParameter calls.
	if (!DeviceModel.HasAddition<DisplayMenuAddition>())
	{
		return;
	}

	AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLayoutParameter>()));
	AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLanguageParameter>()));
	// The menu timeout is typed in as text, unlike the neighbouring choice-type settings.
	AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayMenuTimeoutParameter>()));

	AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IBacklightColorParameter>()));
	AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IBacklightIntensityParameter>()));
	AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayOrientationParameter>()));
	AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayMaxDecimalsParameter>()));

	// The passkey is split into an enable choice and a separate text value, so both get their own
	// editor.
	AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayPassKeyEnableParameter>()));
	AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayPasskeyParameter>()));

	// AddComponentContainer returns the section it added. The warning parameters are then attached
	// to that section rather than to the group, so they nest under the literal title "Warnings".
	var warningsGroup = AddComponentContainer(new DeviceGroupSectionViewModel("Warnings"));
	warningsGroup.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayWarningsEnableParameter>()));
	warningsGroup.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayWarningLowLimitParameter>()));
	warningsGroup.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayWarningHighLimitParameter>()));
	warningsGroup.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLowWarningIndicationParameter>()));
	warningsGroup.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayHighWarningIndicationParameter>()));
	warningsGroup.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLowWarningColorParameter>()));
	warningsGroup.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayHighWarningColorParameter>()));

	// The error section mirrors the warning section's limits, indications and colours but has no
	// enable parameter. Its low and high limits come first as text boxes.
	var errorsGroup = AddComponentContainer(new DeviceGroupSectionViewModel("Errors"));
	errorsGroup.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayErrorLowLimitParameter>()));
	errorsGroup.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayErrorHighLimitParameter>()));
	errorsGroup.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLowErrorIndicationParameter>()));
	errorsGroup.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayHighErrorIndicationParameter>()));
	errorsGroup.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLowErrorColorParameter>()));
	errorsGroup.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayHighErrorColorParameter>()));

	// Both limit messages are free text, so they use text-box editors inside this last section.
	var userMessagesGroup = AddComponentContainer(new DeviceGroupSectionViewModel("User messages"));
	userMessagesGroup.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayLowLimitMessageParameter>()));
	userMessagesGroup.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayHighLimitMessageParameter>()));
}
}

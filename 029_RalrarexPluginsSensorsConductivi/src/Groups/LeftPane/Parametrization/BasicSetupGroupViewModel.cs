/*
 * Builds the general-settings group of parameter editors for the
 * DataAcquisitionMonitoringDocViewModel and DataAcquisitionParametrizationDocViewModel documents.
 * On initialization it adds combo-box editors for measurement mode and temperature unit, plus
 * ISelModeParameter only when the device model has it.
 */
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Parametrization;

public class BasicSetupGroupViewModel(IDeviceModelManager deviceModelManager) : ConductivityGroupViewModelBase(deviceModelManager)
{
public override string DisplayName => GroupTitles.GeneralSettings;
public override int SortingIndex => 1;

public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
{
	// The choice rests only on the document's type and never reads the item argument, so every
	// item gets this group on those two documents.
	return doc is DataAcquisitionMonitoringDocViewModel or DataAcquisitionParametrizationDocViewModel;
}

protected override void InitializeDeviceGroupComponents()
{
	AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IMeasurementModeParameter>()));
	AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ITemperatureUnitParameter>()));
	// ISelModeParameter may be absent from a device model, so HasParameter guards it; the two
	// parameters above are requested without a check.
	if (DeviceModel.HasParameter<ISelModeParameter>())
	{
		AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISelModeParameter>()));
	}
}
}

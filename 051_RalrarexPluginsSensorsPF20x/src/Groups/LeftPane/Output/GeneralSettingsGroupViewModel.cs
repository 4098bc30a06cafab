/*
 * Defines a left-pane settings group for the PF20x device model with a single combo box bound to
 * the output switch mode parameter. Sorting index 0 puts it ahead of the Output 1 group, which
 * uses 1, and it is offered for both output documents.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Plugins.Sensors.PF20x.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PF20x.Groups.LeftPane.Output
{
	public class GeneralSettingsGroupViewModel : DeviceGroupBaseViewModel<IPF20xDeviceModel>
	{
		public GeneralSettingsGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
		{
		}

		public override string DisplayName => GroupTitles.GeneralSettings;
		public override int SortingIndex => 0;

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			// Matches both output document families, so the switch mode control appears whether
			// Output 1 or Output 2 is being edited.
			return doc is Output1DocViewModelBase || doc is Output2DocViewModelBase;
		}

		protected override void InitializeDeviceGroupComponents()
		{
			// The parameter is fetched from the device model when the group's components are
			// initialized, so that model has to be available at that point.
			AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IOutputSwitchModeParameter>()));
		}
	}
}

/*
 * Builds a left-pane group that shows a device model's sonic cone parameter as a radio-button
 * choice. The group is offered only for data acquisition documents whose device model has that
 * parameter. When its components are initialized, it adds one section, attaches a fixed help tip
 * to it, and places a radio-button control bound to the parameter inside that section.
 */
using SonicConeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.SonicConeParameter;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.DataAcquisition {
	public class BeamFormingGroupViewModel: DeviceGroupBaseViewModel<UxxxDeviceModelBase> {
		private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

		public BeamFormingGroupViewModel(
				IDeviceModelManager deviceModelManager,
				IHelpTipServiceAllocator helpTipServiceAllocator
				)
			: base(deviceModelManager) {

			_helpTipServiceAllocator = helpTipServiceAllocator;
		}

		public override string DisplayName => GroupTitles.BeamForming;
		public override int SortingIndex => 1;

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) {
			// Requiring the parameter here matches the GetParameter call in
			// InitializeDeviceGroupComponents, which has no guard of its own.
			return doc is DataAcquisitionDocViewModelBase docViewModel && docViewModel.DeviceModel.HasParameter<SonicConeParameter>();
		}

		protected override void InitializeDeviceGroupComponents() {
			DeviceGroupSectionViewModel section = AddSection(new DeviceGroupSectionViewModel("Sonic cone adjustment"));
			// The help tip id is fixed and is attached to the whole section, not to the
			// radio-button control.
			_helpTipServiceAllocator.Assign(section, "Uxxx.BeamForming");

			// The radio buttons are built from the sonic cone parameter itself, so the device
			// model defines the choices.
			var sonicConeGroup = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<SonicConeParameter>());
			section.AddComponent(sonicConeGroup);
		}
	}
}

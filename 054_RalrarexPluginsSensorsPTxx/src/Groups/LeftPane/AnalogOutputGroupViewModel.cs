/*
 * Adds the analog output group to the monitoring and parametrization documents of non-Flex PTxx
 * sensors. The group shows the temperatures at the lower and upper range values, the output
 * current limits and the damping, each as a text box. Below them is a wire break section with an
 * enable toggle. A wire break current box is added only when the device model has that parameter.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Wire;
using Ralrarex.Plugins.Sensors.PTxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PTxx.Groups.LeftPane
{
	public class AnalogOutputGroupViewModel : DeviceGroupBaseViewModel<PTxxDeviceModelBase>
	{
		public AnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
		{
		}

		public override string DisplayName => GroupTitles.Output1;

		public override int SortingIndex => 3;

		/// <summary>
		/// Flex sensors are checked first, so they never get this group, whatever the document
		/// type.
		/// </summary>
		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			if (item.ItemModel is IFlexSensor)
				return false;
			return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
		}

		protected override void InitializeDeviceGroupComponents()
		{
			// Controls appear in the order they are added, so this sequence sets the on-screen
			// order: the LRV/URV temperatures first, then the current limits and the damping.
			AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputTemperatureAtLrvParameter>()));
			AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputTemperatureAtUrvParameter>()));

			AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputCurrentMinParameter>()));
			AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputCurrentMaxParameter>()));
			AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputDampingParameter>()));

			// The empty section sits between the loose components and the wire break section.
			AddSection(new DeviceGroupEmptySectionViewModel());

			var section1 = AddSection(new DeviceGroupSectionViewModel("Wire break"));
			// The toggle is given the parameter's Disabled and Enabled states to use as its two
			// positions.
			section1.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IWireBreakDetectParameter>(),
				WireBreakDetectParameter.States.Disabled,
				WireBreakDetectParameter.States.Enabled));

			//Not all PTxx devices have the wire break current parameter
			if (DeviceModel.HasParameter<IWireBreakCurrentParameter>())
			{
				// Calling GetParameter without the HasParameter check would ask for a parameter
				// that some device models do not define.
				section1.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IWireBreakCurrentParameter>()));
			}
		}
	}
}

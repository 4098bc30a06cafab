/*
 * Adds the measurement group to the monitoring, parametrization and calibration documents. The
 * group holds a single measurement value view model built from the device model.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PTxx.Docs;
using Ralrarex.Plugins.Sensors.PTxx.Groups.RightPane.MeasurementValue;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.PTxx.Groups.RightPane
{
	public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<PTxxDeviceModelBase>
	{
		public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
		{
		}

		public override string DisplayName => GroupTitles.Measurement;

		public override int SortingIndex => 0;

		/// <summary>
		/// Places the group on the alternative pane rather than the main one.
		/// </summary>
		public override bool IsOnAlternativePane => true;

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			// Unlike the other groups here, this one does not check the item type.
			return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel || doc is CalibrationDocViewModel;
		}

		protected override void InitializeDeviceGroupComponents()
		{
			AddComponent(new MeasurementValueViewModel(DeviceModel));
		}
	}
}

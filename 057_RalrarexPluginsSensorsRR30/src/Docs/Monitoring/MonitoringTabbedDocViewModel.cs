/*
 * Monitoring tab of the device page, titled in its constructor, with sorting index 0 against 1 for
 * parametrization and 3 for condition monitoring; the switching signal channels monitoring tab
 * nests under it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring
{
	public sealed class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<RR30DeviceModelBase>
	{
		public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
			=> DisplayName	= DocTitles.Monitoring;

		public override int SortingIndex => 0;

		public override bool IsAssociatedWithItem(IAssociableItem item)
			=> item is Pages.DevicePage;
	}
}

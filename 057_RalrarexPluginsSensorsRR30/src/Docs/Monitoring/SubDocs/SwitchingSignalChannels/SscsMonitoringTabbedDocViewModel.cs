/*
 * Switching signal channels tab nested in the monitoring tab rather than the device page, and
 * titled in its constructor. Its sorting index 2 matches the parametrization counterpart, which
 * nests under the parametrization tab instead.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring.SubDocs.SwitchingSignalChannels
{
	public sealed class SscsMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<RR30DeviceModelBase>
	{
		public SscsMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
			=> DisplayName	= DocTitles.SwitchingSignalChannels;

		public override int		SortingIndex => 2;

		public override bool	IsAssociatedWithItem(IAssociableItem item)
			=> item is MonitoringTabbedDocViewModel;
	}
}

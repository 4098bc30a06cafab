/*
 * Switching signal channels tab nested in the parametrization tab and titled in its constructor,
 * with sorting index 2, the same as its monitoring counterpart under the monitoring tab.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Parametrization.SubDocs.SwitchingSignalChannels
{
	public sealed class SscsParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<RR30DeviceModelBase>
	{
		public SscsParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
			=> DisplayName	= DocTitles.SwitchingSignalChannels;

		public override int		SortingIndex => 2;

		public override bool	IsAssociatedWithItem(IAssociableItem item)
			=> item is ParametrizationTabbedDocViewModel;
	}
}

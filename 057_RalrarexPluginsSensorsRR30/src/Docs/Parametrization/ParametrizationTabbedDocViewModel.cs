/*
 * Parametrization tab of the device page, titled in its constructor, with sorting index 1; the
 * switching signal channels, input/output and save-and-restore docs attach under it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Parametrization
{
	public sealed class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<RR30DeviceModelBase>
	{
		public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
			=> DisplayName	= DocTitles.Parametrization;

		public override int		SortingIndex => 1;

		public override bool	IsAssociatedWithItem(IAssociableItem item)
			=> item is Pages.DevicePage;
	}
}

/*
 * Save-and-restore doc under the parametrization tab with sorting index 6;
 * InitializeDeviceDocComponents adds nothing, so it carries no device doc components.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Parametrization.SubDocs
{
	public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<RR30DeviceModelBase>
	{
		public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
			=> ((Screen)this).DisplayName	= DocTitles.SaveAndRestoreParameters;

		public override int		SortingIndex => 6;

		public override bool	IsAssociatedWithItem(IAssociableItem item)
			=> item is ParametrizationTabbedDocViewModel;

		protected override void InitializeDeviceDocComponents()
		{

		}
	}
}

/*
 * Parametrization variant of the local user interface doc; its constructor only forwards the
 * device model manager and does not set IsMonitoringDoc.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Parametrization.SubDocs
{
	public sealed class LocalUserInterfaceParametrizationDocViewModel : LocalUserInterfaceDocViewModelBase
	{
		public LocalUserInterfaceParametrizationDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
		{

		}
	}
}

/*
 * Input/output tab shown under the parametrization tab only for IO-Link sensors whose device model
 * has a second digital output. Its association is decided from both the item and its model, and it
 * uses sorting index 4.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Parametrization.SubDocs.InputOutput
{
	public sealed class InputOutputParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<RR30DeviceModelBase>, IDependOnItemAndModel
	{
		public InputOutputParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
			=> DisplayName	= DocTitles.InputOutput;

		public override int SortingIndex => 4;

		public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
		{
			if (itemModel is not IIoLinkSensor ioLinkSensor)
				return false;

			if (item is ParametrizationTabbedDocViewModel )
				return GetDeviceModelFor(ioLinkSensor)?.HasDigitalOutput2() == true;

			return false;
		}
	}
}

/*
 * Offers removal in a Flex sensor topology document when the sensor's master is directly
 * connected. Removal disconnects that whole master through the general device manager.
 */
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex
{
	public class FlexDirectUsbDeviceManagementViewModel : DeviceManagementViewModel
	{
		private readonly IDeviceManager _deviceManager;
		private readonly IFlexDeviceManager _flexDeviceManager;
		private IFlexMaster _device;

		public FlexDirectUsbDeviceManagementViewModel(IDeviceManager deviceManager, IFlexDeviceManager flexDeviceManager)
		{
			_deviceManager = deviceManager;
			_flexDeviceManager = flexDeviceManager;
		}

		public override int SortingIndex => 10;

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			if (doc is not FlexSensorTopologyDocViewModel)
			{
				return false;
			}

			// The master is stored as a side effect, so RemoveDevice acts on the master found by
			// the latest association check, not on CurrentItem.
			_device = _flexDeviceManager.GetConnectedFlexMaster(item.ItemModel as IFlexSensor);

			return _device is not null && _device.DirectlyConnected;
		}

		public override async Task RemoveDevice()
		{
			// If no master has been recorded, removal does nothing.
			if (_device == null)
			{
				return;
			}

			await _deviceManager.Disconnect(_device);
		}
	}
}

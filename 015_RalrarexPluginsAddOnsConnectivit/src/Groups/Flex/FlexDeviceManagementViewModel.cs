/*
 * Offers sensor removal in a Flex sensor topology document when the sensor's master is not
 * directly connected. The sensor is disconnected through the Flex device manager on a background
 * task, and the remove button is disabled meanwhile.
 */
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex
{
	public class FlexDeviceManagementViewModel : DeviceManagementViewModel
	{
		private readonly IFlexDeviceManager _flexDeviceManager;

		public FlexDeviceManagementViewModel(IFlexDeviceManager flexDeviceManager)
		{
			_flexDeviceManager = flexDeviceManager;
		}

		public override int SortingIndex => 10;

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			if (doc is not FlexSensorTopologyDocViewModel)
			{
				return false;
			}

			var master = _flexDeviceManager.GetConnectedFlexMaster(item.ItemModel as IFlexSensor);
			// Directly connected masters are handled by FlexDirectUsbDeviceManagementViewModel,
			// which checks the opposite condition.
			return master is not null && master.DirectlyConnected == false;
		}

		public override async Task RemoveDevice()
		{
			var device = CurrentItem?.ItemModel;

			if (device is IFlexSensor sensor)
			{
				// The button stays disabled until the disconnect completes; each Refresh makes the
				// bindings pick up the change.
				IsRemoveButtonEnabled = false;
				Refresh();

				await Task.Run(async () =>
				{
					await _flexDeviceManager.DisconnectDevice(sensor);
				});

				IsRemoveButtonEnabled = true;
				Refresh();
			}
		}
	}
}

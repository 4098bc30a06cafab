/*
 * Device-management group for CANopen devices, tied to the CANopen topology document. It toggles
 * online-state observation for the selected device and disconnects it through the injected CANopen
 * device manager.
 */
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public class CanOpenDeviceManagementViewModel : DeviceManagementViewModel
{
	private readonly ICanOpenDeviceManager _canOpenDeviceManager;

	public override int SortingIndex => 10;

	public bool ObserveOnlineState
	{
		get
		{
			// Reads false when nothing is selected or the selection is not a CANopen device; the
			// setter ignores such selections.
			return base.CurrentItem?.ItemModel is ICanOpenDevice device && _canOpenDeviceManager.GetOnlineObservationActive(device);
		}
		set
		{
			if (base.CurrentItem?.ItemModel is ICanOpenDevice device)
			{
				_canOpenDeviceManager.SetOnlineObservationActive(device, value);
			}
		}
	}

	public CanOpenDeviceManagementViewModel(ICanOpenDeviceManager canOpenDeviceManager)
	{
		_canOpenDeviceManager = canOpenDeviceManager;
	}

	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		return doc is CanOpenDeviceTopologyDocViewModel;
	}

	/// <summary>
	/// For a selection that is not a CANopen device the task completes without doing anything.
	/// </summary>
	public override async Task RemoveDevice()
	{
		if (base.CurrentItem?.ItemModel is ICanOpenDevice device)
		{
			await _canOpenDeviceManager.DisconnectDevice(device);
		}
	}
}

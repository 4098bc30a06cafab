/*
 * Parameter-sync group for the CANopen table document. It is visible only on tabs whose menu tree
 * type is Default. It gives the base class the selected device and its plain, non-composite
 * variables to read and sync.
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public class CanOpenParameterSyncViewModel : ParameterSyncViewModelBase, IDependOnSelectedTab
{
	private ICanOpenDevice? _canOpenDevice;

	public CanOpenParameterSyncViewModel(INotificationService notificationService)
		: base(notificationService)
	{
	}

	public void SetTab(ITabItem tab)
	{
		IHaveMenuTreeType haveMenuTreeType = tab as IHaveMenuTreeType;
		// Tabs that do not implement IHaveMenuTreeType hide the group.
		base.IsVisible = haveMenuTreeType != null && haveMenuTreeType.MenuTreeType == MenuTreeType.Default;
	}

	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
	{
		return doc is CanOpenTableViewModel;
	}

	public override void UpdateCurrentItem(IItemModelContainer item)
	{
		base.UpdateCurrentItem(item);
		// Items that are not CANopen devices leave both the base _sensor and _canOpenDevice at
		// their previous values.
		ICanOpenDevice canOpenDevice = (item as IItemModelContainer)?.ItemModel as ICanOpenDevice;
		if (canOpenDevice != null)
		{
			_sensor = canOpenDevice;
			_canOpenDevice = canOpenDevice;
		}
	}

	protected override ISensorVariable[] GetReadableVariables()
	{
		// Uses only the plain half of the extracted tuple and keeps readable variables. Both
		// overrides require a device to have been selected.
		return _canOpenDevice.Variables.ExtractCompositeAndPlainVariables().plainVariables.Where((ISensorVariable variable) => variable.IsReadable).ToArray();
	}

	protected override List<ISensorVariable> GetVariableList()
	{
		// Returns the same plain variables without the readability filter.
		return _canOpenDevice.Variables.ExtractCompositeAndPlainVariables().plainVariables.ToList();
	}
}

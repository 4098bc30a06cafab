/*
 * Diverts view binding from PinnedItemsMenuViewModel to ItemTreeTabViewModel, so the pinned menu
 * is bound as an item-tree tab.
 */
using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels
{
	public class PinnedItemsToIoddMenuViewDiverter : IViewBindingDiverter
	{
		public Type From => typeof(PinnedItemsMenuViewModel);
		public Type To => typeof(ItemTreeTabViewModel);
	}
}

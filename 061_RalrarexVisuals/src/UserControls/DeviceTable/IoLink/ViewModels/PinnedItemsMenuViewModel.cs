/*
 * Shows the items of a pinning context as its children and resynchronises them whenever the
 * context reports ItemsChanged. Dispose detaches that handler.
 */
using System;
using System.Linq;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.ViewModels;

using Execute = Caliburn.Micro.Execute;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels
{
	public class PinnedItemsMenuViewModel : CompositeItemViewModel, IDeviceTableTabViewModel
	{
		private readonly IPinningContext _pinningContext;

		public PinnedItemsMenuViewModel(string name, IPinningContext pinningContext) : base(name, null)
		{
			_pinningContext = pinningContext;
			_pinningContext.ItemsChanged += PinningContextItemsChanged;
		}

		public override bool IsPinningInfoVisible => VisibleChildren.Count is 0;

		public string DisplayName => Name;

		public override void Dispose()
		{
			base.Dispose();

			_pinningContext.ItemsChanged -= PinningContextItemsChanged;
		}

		private void PinningContextItemsChanged(object? sender, EventArgs? e)
		{
			// Checked before syncing, so the menu expands only on the change from no pinned items
			// to some.
			if (VisibleChildren.Count is 0 && _pinningContext.Items.Any())
			{
				IsExpanded = true;
			}

			// Except compares by default equality: children no longer pinned are removed and newly
			// pinned items are added.
			RemoveChildren(VisibleChildren.Except(_pinningContext.Items));
			AddChildren(_pinningContext.Items.Except(VisibleChildren));

			if (VisibleChildren.Count is 0)
			{
				IsExpanded = false;
			}

			// Derived from the child count, so it is raised explicitly.
			NotifyOfPropertyChange(() => IsPinningInfoVisible);
		}
	}
}

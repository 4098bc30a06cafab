/*
 * A pinning context that keeps nothing: every member is explicit, pin, unpin and Reset do nothing,
 * and IsPinned is always false.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
	public class NullPinningContext : IPinningContext
	{
		/// <summary>
		/// Handlers are discarded, so ItemsChanged never reaches a subscriber.
		/// </summary>
		event EventHandler IPinningContext.ItemsChanged
		{
			add
			{
			}

			remove
			{
			}
		}

		/// <summary>
		/// Never assigned, so Items returns null.
		/// </summary>
		IEnumerable<IItemViewModel> IPinningContext.Items { get; }

		void IPinningContext.Pin(IItemViewModel item)
		{
		}

		void IPinningContext.UnPin(IItemViewModel item)
		{
		}

		bool IPinningContext.IsPinned(IItemViewModel item)
		{
			return false;
		}

		void IPinningContext.Reset()
		{
		}
	}
}

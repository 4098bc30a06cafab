/*
 * A shared event carrying the selected connection history item, set once at construction and
 * read-only afterwards.
 */
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Events
{
	public class ConnectionHistoryItemSelectedEvent : ISharedEvent
	{
		public ConnectionHistoryItemSelectedEvent(ConnectionHistoryItem item)
		{
			Item = item;
		}

		public ConnectionHistoryItem Item { get; }
	}
}

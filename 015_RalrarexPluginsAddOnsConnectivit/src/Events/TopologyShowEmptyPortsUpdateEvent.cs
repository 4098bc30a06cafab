/*
 * A shared event with no data; its type alone is the signal.
 */
using Ralrarex.Common.Communication.Events;

namespace Ralrarex.Plugins.AddOns.Connectivity.Events
{
	public class TopologyShowEmptyPortsUpdateEvent : ISharedEvent
	{}
}

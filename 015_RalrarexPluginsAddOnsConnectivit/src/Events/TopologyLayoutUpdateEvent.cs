/*
 * A shared event carrying the DevExpress diagram layout kind chosen for the topology, set once at
 * construction and read-only.
 */
using Ralrarex.Common.Communication.Events;
using DevExpress.Diagram.Core;

namespace Ralrarex.Plugins.AddOns.Connectivity.Events
{
	public class TopologyLayoutUpdateEvent : ISharedEvent
	{
		public TopologyLayoutUpdateEvent(DiagramLayoutKind selectedLayoutKind)
		{
			SelectedLayoutKind = selectedLayoutKind;
		}

		public DiagramLayoutKind SelectedLayoutKind { get; }
	}
}

/*
 * Immutable pairing of a display label with the DevExpress diagram layout kind it selects; both
 * values are fixed in the constructor.
 */
using DevExpress.Diagram.Core;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public class TopologyLayoutKind : PropertyChangedBase
    {
        public TopologyLayoutKind(string displayName, DiagramLayoutKind layoutKind)
        {
            LayoutKind = layoutKind;
            DisplayName = displayName;
        }

        public DiagramLayoutKind LayoutKind { get; }
        public string DisplayName { get; }
    }
}

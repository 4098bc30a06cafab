/*
 * Wraps a selected item-selector entry as a shared event, exposing that entry read-only through
 * Item.
 */
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Events
{
    public class IoddItemSelectedEvent : ISharedEvent
    {
        public IoddItemSelectedEvent(IItemSelectorItemViewModel item)
        {
            Item = item;
        }

        public IItemSelectorItemViewModel Item { get; }
    }
}

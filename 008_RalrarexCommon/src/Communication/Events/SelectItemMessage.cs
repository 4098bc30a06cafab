using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Common.Communication.Events
{
    /// <summary>
    /// Published by the item selector when an item is selected (again when its model changes); the
    /// main screen shows the item.
    /// </summary>
    public class SelectItemMessage
    {
        public SelectItemMessage(IItemSelectorItemViewModel item)
        {
            Item = item;
        }

        public IItemSelectorItemViewModel Item { get; }
    }
}

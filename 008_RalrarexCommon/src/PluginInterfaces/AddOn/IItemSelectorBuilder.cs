/*
 * Supplies an item selector together with its default item.
 */
namespace Ralrarex.Common.PluginInterfaces.AddOn
{
    public interface IItemSelectorBuilder
    {
        IItemSelector ItemSelector { get; }

        IItemSelectorItemViewModel GetDefaultItem();
    }
}

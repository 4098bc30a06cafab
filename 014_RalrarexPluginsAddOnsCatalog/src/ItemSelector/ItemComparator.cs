/*
 * Orders selector items by text with a case-insensitive ordinal comparison; IsBefore also returns
 * true when the texts are equal.
 */
using System;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

public static class ItemComparator
{
    public static bool IsBefore(IItemSelectorItemViewModel arg1, IItemSelectorItemViewModel arg2)
    {
        return String.Compare(arg1.Text, arg2.Text, StringComparison.OrdinalIgnoreCase) <= 0;
    }
}

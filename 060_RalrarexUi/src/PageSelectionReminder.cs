/*
 * Keeps one remembered page per item-model type in a dictionary, so a later choice for a type
 * replaces the earlier one and GetSelectedPage returns it.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;

namespace Ralrarex.Ui;

/// <summary>
/// Items are of one kind when their models are of one type.
/// </summary>
public class PageSelectionReminder : IPageSelectionReminder
{
    private readonly Dictionary<Type, IPage> _selectedPages = new Dictionary<Type, IPage>();

    public void PageSelectedByUser(IPage page, IItemModelContainer item)
    {
        // An item or model that is null has no kind: the choice is dropped, and GetSelectedPage
        // answers null for it.
        var kind = item?.ItemModel?.GetType();
        if (kind != null)
        {
            _selectedPages[kind] = page;
        }
    }

    public IPage GetSelectedPage(IItemModelContainer item)
    {
        var kind = item?.ItemModel?.GetType();
        return kind != null && _selectedPages.TryGetValue(kind, out var page) ? page : null;
    }
}

using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;

namespace Ralrarex.Ui;

/// <summary>
/// Remembers the page the user chose for a kind of item, so that the next item of that kind opens
/// on it.
/// </summary>
public interface IPageSelectionReminder
{
    void PageSelectedByUser(IPage page, IItemModelContainer item);

    /// <summary>
    /// The page last chosen for an item of this kind; null when none was.
    /// </summary>
    IPage GetSelectedPage(IItemModelContainer item);
}

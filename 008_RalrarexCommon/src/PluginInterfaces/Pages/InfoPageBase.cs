/*
 * Base for the device details page: it is named Info, has SortingIndex -1 (between add pages at -2
 * and the default 0) and builds a white icon directly.
 */
using System.Windows.Media;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;

namespace Ralrarex.Common.PluginInterfaces.Pages;

/// <summary>
///     Represents a page with device details.
/// </summary>
public abstract class InfoPageBase : PageBase
{
    protected InfoPageBase(ICoreServices coreServices)
        : base(coreServices)
    {
        PageIcon = new IconSource("GInformation", Brushes.White);
    }

    /// <inheritdoc />
    public override int SortingIndex => -1;

    /// <inheritdoc />
    public override string PageDisplayName => "Info";

    /// <inheritdoc />
    public override bool IsDefaultForItem(IItemModelContainer item)
    {
        // The argument is never read, so this returns true for every item, null included.
        return true;
    }
}

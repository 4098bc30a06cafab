/*
 * Base for add pages: it loads the plus icon and sets SortingIndex to -2, below the Info page's -1
 * and the default 0.
 */
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.PluginInterfaces.Pages;

public abstract class AddPageBase : PageBase
{
    protected AddPageBase(ICoreServices coreServices)
        : base(coreServices)
    {
        // The base constructor has already stored CoreServices, throwing on null, so the resource
        // manager can be reached here.
        PageIcon = CoreServices.ResourceManager.GetResource <Resources.IconSource>("Icon_Plus");
    }

    /// <inheritdoc />
    public override int SortingIndex => -2;

    /// <inheritdoc />
    public override Resources.IconSource PageIcon { get; protected set; }

    /// <inheritdoc />
    public override string PageDisplayName { get; protected set; }
}

/*
 * Page base that only sets the fallback icon; display name, sorting and item matching keep the
 * PageBase defaults.
 */
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.PluginInterfaces.Pages;

public abstract class GenericPage : PageBase
{
    protected GenericPage(ICoreServices coreServices)
        : base(coreServices)
    {
        PageIcon = CoreServices.ResourceManager.GetResource<Resources.IconSource>("Icon_Fallback");
    }
}

using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;

namespace Ralrarex.Common.App
{
    /// <summary>
    /// Knows the pages of all plugins.
    /// </summary>
    public interface IPageManager
    {
        /// <summary>
        /// The pages that belong to the item, in their sorting order.
        /// </summary>
        IEnumerable<IPage> GetPagesForItem(IItemModelContainer item);
    }
}

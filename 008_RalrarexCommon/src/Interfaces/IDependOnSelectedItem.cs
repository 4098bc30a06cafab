using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Common.Interfaces
{
    /// <summary>
    /// Follows the item selected in the item selector.
    /// </summary>
    public interface IDependOnSelectedItem
    {
        IItemModelContainer CurrentItem { get; }

        void UpdateCurrentItem(IItemModelContainer item);
    }
}

using Ralrarex.Common.Resources;

namespace Ralrarex.Common.PluginInterfaces.AddOn
{
    /// <summary>
    /// Base of an add-on module with an item selector: the module sets its icon and creates its
    /// builder, at the latest in <see cref="OnInitializeItemSelector"/>; it keeps the item it showed
    /// last.
    /// </summary>
    public abstract class ModuleWithItemSelectorBase : IModuleWithItemSelector
    {
        public IItemModelContainer CurrentModelContainer { get; set; }

        public IconSource ModuleIcon { get; protected set; }

        public abstract string ModuleDisplayName { get; }

        public abstract string ModuleId { get; }

        public abstract int SortingIndex { get; }

        public abstract bool IsEssentialModule { get; }

        public IItemSelectorBuilder ItemSelectorBuilder { get; protected set; }

        public virtual void OnInitialize()
        {
        }

        public virtual void OnInitialized()
        {
        }

        public abstract void OnInitializeItemSelector();

        public virtual void Dispose()
        {
        }
    }
}

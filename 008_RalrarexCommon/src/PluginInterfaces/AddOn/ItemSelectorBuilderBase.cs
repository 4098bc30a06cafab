namespace Ralrarex.Common.PluginInterfaces.AddOn
{
    /// <summary>
    /// Base of an add-on's item selector builder: the builder creates the selector and fills it.
    /// </summary>
    public abstract class ItemSelectorBuilderBase : IItemSelectorBuilder
    {
        public IItemSelector ItemSelector { get; protected set; }

        public abstract IItemSelectorItemViewModel GetDefaultItem();
    }
}
